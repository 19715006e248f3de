/*
 * Shows a score as ": " followed by six zero-padded digits on an exSpriteFont. Other code can call
 * SetScore at any time. When isInMenu is set, the object instead finds the GameDirector in Awake
 * and displays its score once, on the first Update.
 */
using UnityEngine;

public class ScoreDisplay : MonoBehaviour
{
    public bool isInMenu = false;
    private exSpriteFont spriteText;
    private GameDirector gameDirector;
    private bool scoreShown = false;
	
	private void Start ()
    {
        spriteText = gameObject.GetComponent<exSpriteFont>();
	}
    
    private void Awake()
    {
        // The lookup is done in Awake, so it is ready before Update. Outside a menu gameDirector
        // stays null, and Update never reads it because of the isInMenu check.
        if (isInMenu)
        {
            gameDirector = GameObject.Find("Game Director").GetComponent<GameDirector>();
        }
    }
    
    private void Update()
    {
        // scoreShown makes the menu read the score only once, so later changes to the director's
        // score are not shown.
        if (!scoreShown && isInMenu)
        {
            SetScore(gameDirector.GetScore());
            scoreShown = true;
        }
    }
    
    public void SetScore (int theNewScore)
    {
        string score = "";
        // Each branch adds zeros up to six digits. For example, 42 takes the < 100 branch and
        // becomes "000042", and 123456 is shown as it is.
        if (theNewScore < 10)
        {
            score = "00000" + theNewScore.ToString();
        }
        else if (theNewScore < 100)
        {
            score = "0000" + theNewScore.ToString();
        }
        else if (theNewScore < 1000)
        {
            score = "000" + theNewScore.ToString();
        }
        else if (theNewScore < 10000)
        {
            score = "00" + theNewScore.ToString();
        }
        else if (theNewScore < 100000)
        {
            score = "0" + theNewScore.ToString();
        }
        else
        {
            score = theNewScore.ToString();
        }
        spriteText.text = ": " + score;
    }
}
