/*
 * Shows a time in seconds as minutes:seconds on an exSpriteFont, and lets callers set the text's
 * top and bottom colours.
 */
using UnityEngine;

public class TimeDisplay : MonoBehaviour
{
    private exSpriteFont spriteText;
    
    private void Start ()
    {
        spriteText = gameObject.GetComponent<exSpriteFont>();
    }
    
    private void Update()
    {
    }
    
    public void SetTime (float theNewTime)
    {
        // The cast drops the fraction, so 125.7 becomes 125, shown as "2:05".
        int t = (int) theNewTime;
        
        // Minutes are not padded, so 600 seconds becomes "10:00" and 59 becomes "0:59".
        int minutes = t / 60;
        int sec = (t - minutes * 60);
        
        string seconds;
        if (sec < 10)
        {
            seconds = "0" + sec.ToString();
        }
        else
        {
            seconds = sec.ToString();
        }
        
        spriteText.text = minutes.ToString() + ":" + seconds;
    }
    
    public void ChangeColor (Color theTopColor, Color theBottomColor)
    {
        // The top and bottom colours are set separately, so passing two different colours gives
        // the text two tones.
        spriteText.topColor = theTopColor;
        spriteText.botColor = theBottomColor;
    }
}
