/*
 * On Start, reads levelDirector.timeGoal from the "Level Director" object and shows it once as
 * minutes:seconds. SetTime uses the same formatting as TimeDisplay, but takes whole seconds.
 */
using UnityEngine;

public class TimeGoalDisplay : MonoBehaviour
{
    private exSpriteFont spriteText;
    private LevelDirector levelDirector;
    
    private void Start ()
    {
        spriteText = gameObject.GetComponent<exSpriteFont>();
        levelDirector = GameObject.Find("Level Director").GetComponent<LevelDirector>();
        SetTime(levelDirector.timeGoal);
    }
    
    private void Update()
    {
    }
    
    public void SetTime (int theNewTime)
    {
        int t = theNewTime;
        
        int minutes = t / 60;
        // The remainder gives the seconds, so 75 becomes 1 minute and 15 seconds, shown as "1:15".
        // 5 becomes "0:05".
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
}
