using UnityEngine;
using System.Collections;

public class TutorialView : MonoBehaviour 
{
    public GameObject screen_Tutorial;
    public UIPanelManager PanelManager;
    public SpriteText txt_Message;

	// Use this for initialization
	void Start () 
    {
        TutorialManager.OnShowTutorial += HandleOnShowTutorial;
        TutorialManager.OnHideTutorial += HandleOnHideTutorial;
	}

    void OnDestroy()
    {
        TutorialManager.OnShowTutorial -= HandleOnShowTutorial;
        TutorialManager.OnHideTutorial -= HandleOnHideTutorial;
    }

    void HandleOnShowTutorial(string message)
    {
        txt_Message.Text = message;
        // The coroutine is started by name so that the string-based StopCoroutine can cancel it.
        // A new hint while one is showing stops the earlier timer, so it cannot hide the new hint.
        StopCoroutine("ShowForSeconds");
        StartCoroutine("ShowForSeconds", 3.5f);
    }

    void HandleOnHideTutorial()
    {
        StopCoroutine("ShowForSeconds");
        PanelManager.BringIn("Panel_Empty");
    }

    IEnumerator ShowForSeconds(float seconds)
    {
        PanelManager.BringIn("Panel_Tutorial");
        yield return new WaitForSeconds(seconds);
        PanelManager.BringIn("Panel_Empty");
    }
}
