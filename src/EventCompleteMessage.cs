/*
 * Shows an end-of-event banner. Show fills the title and body, shows a position badge or a tick
 * depending on the sign of its number, and plays the intro animation. It then starts a coroutine
 * that plays the reverse animation after five seconds and hides the canvas two seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventCompleteMessage : MonoBehaviour
{
    public Canvas canvas;
    public Animator animator;

    private void Awake()
    {
    }

    public void Show(string title, string body, int posOrTick)
    {
        gameObject.SetChildText("Text_Title", title);
        gameObject.SetChildText("Text_Body", body);
        // A positive value shows the position badge and a negative one shows the tick. Zero shows
        // neither, though the position texts are still written.
        gameObject.FindInChildren("POS").SetActive(posOrTick > 0);
        gameObject.FindInChildren("TICK").SetActive(posOrTick < 0);
        gameObject.SetChildText("Text_PosA", posOrTick.ToString());
        gameObject.SetChildText("Text_PosB", posOrTick.Ordinal(true));
        canvas.enabled = true;
        canvas.gameObject.SetActive(true);
        animator.Play("EventComplete", -1, 0);
        StartCoroutine(WaitAndHide());
    }

    public void Hide()
    {
        canvas.enabled = false;
        canvas.gameObject.SetActive(false);
    }

    private IEnumerator WaitAndHide()
    {
        yield return new WaitForSeconds(5);
        // The current race type string serves as the name of the animator bool parameter that is
        // set before reversing.
        animator.SetBool(CONT.WorldEvent.RaceType, true);
        animator.Play("Reverse", -1, 0);
        yield return new WaitForSeconds(2);
        Hide();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
