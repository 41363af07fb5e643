using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Emphasis : HighlighterController
{
    //Start the flashing color
    private Color flashingStartColor = Color.yellow;
    
    //End the flashing color
    private Color flashingEndColor = Color.gray;
    
    //Start flashing delay
    public float flashingDelay = 0.5f;

    //Flashing frequency and speed
    public float flashingFrequency = 2f;
    
    protected override void Start()
    {
        base.Start();
        //Start toggle color
        StartCoroutine(DelayFlashing());
    }

    //Start flashing delay
    protected IEnumerator DelayFlashing()
    {
        //Execute after the flashing delay
        yield return new WaitForSeconds(flashingDelay);
        //Turn on the color change and specify the parameters of the color change
        h.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
    }
}
