/*
 * Switches the rocket's magnet, double-coin and invincibility effect objects on or off by PowerUp
 * value. The two methods mirror each other, and any other PowerUp value leaves every effect object
 * unchanged.
 */
using UnityEngine;

public class RocketEffectController : MonoBehaviour
{
    public GameObject Magnet;
    public GameObject doubleCoin;
    public GameObject invincibility;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Turning an effect on twice is harmless, since SetActive(true) on an active object leaves it
    /// active.
    /// </summary>
    public void ActiveEffect(PowerUp thePowerup)
    {
        switch (thePowerup)
        {
            case PowerUp.MAGNET:
                Magnet.SetActive(true);
                break;
            case PowerUp.GOLD:
                doubleCoin.SetActive(true);
                break;
            case PowerUp.INVINCIBLE:
                invincibility.SetActive(true);
                break;
        }
    }

    public void DeactiveEffect(PowerUp thePowerup)
    {
        switch (thePowerup)
        {
            case PowerUp.MAGNET:
                Magnet.SetActive(false);
                break;
            case PowerUp.GOLD:
                doubleCoin.SetActive(false);
                break;
            case PowerUp.INVINCIBLE:
                invincibility.SetActive(false);
                break;
        }
    }
}
