using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Horizontal scroll of four fixed-width pages that snaps the scrollbar to the nearest other page
/// after a drag.
/// </summary>
public class TestingScroll : MonoBehaviour
{
    public Scrollbar theBar;
    public ScrollRect theRect;
    public RectTransform theItemParent;
    public RectTransform TheItem;
    public float snapSpeed;
    public float moveSensitivity;

    Transform currFocus;
    List<Transform> theGridList = new List<Transform>();

    float theScrollPerPointBarValue;
    float targetScrollBarValue;

    bool snap;

	// Use this for initialization
	void Start ()
    {
        snap = false;
        CreateTheItem();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            theBar.value = 0;
        }
        else if(Input.GetKeyDown(KeyCode.S))
        {
            theBar.value = 1;
        }

        if(Input.GetKeyDown(KeyCode.W))
        {
            theRect.movementType = ScrollRect.MovementType.Clamped;
        }
        else if(Input.GetKeyDown(KeyCode.D))
        {
            theRect.movementType = ScrollRect.MovementType.Unrestricted;
        }

        if(snap)
        {
            // Exact float comparison works because SnapBro finally assigns the target value
            // exactly.
            if(theBar.value != targetScrollBarValue)
            {
                SnapBro();
            }
            else
            {
                snap = false;
            }
        }
	}

    void CreateTheItem()
    {
        // Four pages give three gaps, so each page step is one third of the scrollbar range: page
        // 2 sits at 2/3.
        theScrollPerPointBarValue = 1f / 3;

        for(int i = 0; i < 4; i++)
        {
            RectTransform temp = Instantiate(TheItem.gameObject).GetComponent<RectTransform>();
            temp.transform.SetParent(theItemParent.transform);
            temp.anchorMin = new Vector2(0, 0);
            temp.anchorMax = new Vector2(0, 1);
            temp.transform.localScale = new Vector3(1, 1, 1);
            // Each page is 1250 wide and laid end to end: page i spans i*1250 to (i+1)*1250.
            temp.offsetMax = new Vector2(1250 + (1250 * i), 0);
            temp.offsetMin = new Vector2(0 + (1250 * i), 0);

            theGridList.Add(temp.transform);
        }

        TheItem.gameObject.SetActive(false);
        currFocus = theGridList[0];
        // Content width is set to 3750 by hand, so it has to change along with the page count or
        // width.
        theItemParent.GetComponent<RectTransform>().sizeDelta = new Vector2(3750, theItemParent.GetComponent<RectTransform>().sizeDelta.y);

        // Layout is rebuilt first so the scrollbar value set next applies to the new content size.
        Canvas.ForceUpdateCanvases();
        theBar.value = 0;
    }

    /// <summary>
    /// Picks the nearest page other than the current one, so a drag past moveSensitivity always
    /// moves at least one page.
    /// </summary>
    public void Test()
    {
        // make a variable to hold the rect transform
        // representing the currently selected grid item
        float distance = float.PositiveInfinity;
        Transform tempFocus = null;

        // our item is either selected or centered, so snap if needed
        if(Mathf.Abs(theRect.transform.position.x - currFocus.position.x) > moveSensitivity)
        {
            // our item is out of place so we want to snap to the next preset location

            // for each grid item not currently focused check to see
            // how close we are to the grid item
            foreach (Transform grid in theGridList)
            {
                if (currFocus != grid)
                {
                    // compare distance of this grid and user in
                    // relation to the current grid and user
                    if (Mathf.Abs(theRect.transform.position.x - grid.position.x) < distance)
                    {
                        // save the distance, rect transform, and item for read
                        // once we finish iterating through all the options
                        distance = Mathf.Abs(theRect.transform.position.x - grid.position.x);
                        tempFocus = grid;

                    }
                }
            }

            // now that we have the closest item that is not the
            // previous one we are going to set it to focus

            // change focus
            currFocus = tempFocus;
            // If every page is the current one, tempFocus stays null, IndexOf returns -1 and the
            // target becomes negative.
            targetScrollBarValue = theGridList.IndexOf(tempFocus) * theScrollPerPointBarValue;
        }
        
        snap = true;
    }

    void SnapBro()
    {
        // Lerp only approaches the target, so within 0.005 the value is set outright to end the
        // snap.
        if (Mathf.Abs(theBar.value - targetScrollBarValue) > 0.005f)
        {
            // target the currently focused grid item
            // and move the scroll bar towards it
            theBar.value = Mathf.Lerp(theBar.value, targetScrollBarValue, Time.deltaTime * snapSpeed);
        }
        else
        {
            theBar.value = targetScrollBarValue;
        }
    }
}
