/*
 * Shows a timed alert banner before certain battles. CheckForAlerts sets the label text from
 * Battle.currentBattleIndex and reports whether an alert applies. ShowAlert then shows the label
 * and the skip button and waits timer seconds, and HideAlert hides both again. The skip button is
 * hooked up only while the component is enabled; pressing it sets skipFade, which WaitForSec
 * checks every frame to end the wait early.
 */
using UnityEngine;
using System.Collections;

public class Alert : MonoBehaviour
{
   
    private bool  skipFade = false;

    public float timer =0f;
    public UILabel alertLabel;
    public GameObject skipBt;



    void Start()
    {
        skipBt.SetActive(false);
        alertLabel.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (skipBt != null)
            UIEventListener.Get(skipBt).onPress += OnSkipBt;
    }
    void OnDisable()
    {
        if (skipBt != null)
            UIEventListener.Get(skipBt).onPress -= OnSkipBt;
    }






    
    /// <summary>
    /// Only indices 10, 20, 30, 40 and 50 set a text and return true; any other index, such as 25,
    /// leaves the label unchanged and returns false.
    /// </summary>
    public bool CheckForAlerts()
    {
        bool isOk=false;

        switch(Battle.currentBattleIndex)
        {
            case 10:
                 SetAlertLabelTo("Fog Alert");
            isOk= true;
                break;

            case 20:
                SetAlertLabelTo("ThunderStorm Alert\nAvoid Lighting strike");
                isOk = true;
                break;

            case 30:
                SetAlertLabelTo("SandStorm Alert\nAvoid Sandstorm");
                isOk = true;
                break;

            case 40:
                SetAlertLabelTo("Slippery ice");
                isOk = true;
                break;

            case 50:
                SetAlertLabelTo("?");
                isOk = true;
                break;
            

        }

        return isOk;

    }


    /// <summary>
    /// This only shows the alert and waits; it does not hide it, so HideAlert has to be called
    /// after the wait ends.
    /// </summary>
    public IEnumerator ShowAlert()
    {

        skipBt.SetActive(true);
        alertLabel.gameObject.SetActive(true);

        yield return StartCoroutine(WaitForSec(timer));

    


    }
    public void HideAlert()
    {
        skipBt.SetActive(false);
        alertLabel.gameObject.SetActive(false);
        // Clearing the flag matters because WaitForSec stops on the first frame it sees skipFade
        // set; if it stayed set, the next ShowAlert would end at once.
        skipFade = false;


    }

    void SetAlertLabelTo(string s)
    {
        if (alertLabel != null)
        {
            alertLabel.text = s;
        }
    }

    void OnSkipBt(GameObject go, bool isDown)
    {
        if (isDown && skipFade == false)
        {   
            skipFade = true;

        }
    }
    IEnumerator WaitForSec(float sec)
    {

        while (sec > 0)
        {
            if (skipFade == false)
            {
                sec -= Time.deltaTime;
            }
            else
            {
                sec = 0;
            }

            yield return null;
        }

     
    }
}
