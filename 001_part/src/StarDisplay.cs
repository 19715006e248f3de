/*
 * Star icon that lights up when a gem is picked up. Start hides selectedImage. While this object
 * is enabled, a "Gem Grabbed" broadcast shows the image and plays its "star-flash" animation.
 */
using UnityEngine;

public class StarDisplay : MonoBehaviour
{
    public GameObject selectedImage;

    private void Start ()
    {
        selectedImage.active = false;
    }
    
    private void OnEnable ()
    {
        // The listener exists only while the object is enabled; OnDisable removes it again.
        Messenger.AddListener("Gem Grabbed", TurnOn);
    }
    
    private void OnDisable ()
    {
        Messenger.RemoveListener("Gem Grabbed", TurnOn);
    }
    
    public void TurnOn ()
    {
        selectedImage.active = true;
        exSpriteAnimation anim = selectedImage.GetComponent<exSpriteAnimation>();
        anim.Play("star-flash");
    }
}
