/*
 * Pages through a fixed array of tutorial sprites shown in one Image. The next and back buttons
 * move the page index, and pressing next on the last page asks UILeader to close the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    [SerializeField]
    private Image tutorialPreviewImg;
    [SerializeField]
    private Sprite[] tutorialImg = new Sprite[5];
    private int currentPage;

    public UILeader theUILeader;

    // Use this for initialization
    void Start()
    {
        currentPage = 0;
    }

    public void OpenTutorial()
    {
        currentPage = 0;
        UpdateTutorialImage();
    }

    public void NextTutorialButton()
    {
        // On the last page the index stays put; OpenTutorial is what returns to page 0.
        if (currentPage == tutorialImg.Length - 1)
        {
            currentPage = tutorialImg.Length - 1;
            theUILeader.TurnOffTutorial();
        }
        else
        {
            currentPage++;
            UpdateTutorialImage();
        }
    }

    public void BackTutorialButton()
    {
        // On the first page, back does nothing and the image is left unchanged.
        if (currentPage == 0)
        {
            currentPage = 0;
        }
        else
        {
            currentPage--;
            UpdateTutorialImage();
        }
    }

    private void UpdateTutorialImage()
    {
        tutorialPreviewImg.sprite = tutorialImg[currentPage];
    }
}
