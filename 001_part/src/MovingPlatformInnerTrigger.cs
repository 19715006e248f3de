/*
 * Carries CharacterControllers that stand on a moving platform. Entering the trigger records the
 * controller, its transform and the height offset that puts its feet on the platform, and leaving
 * removes them. Each Update works out how far the platform moved since the last frame. It sets
 * each rider's y to the platform's y plus that rider's offset and adds the platform's horizontal
 * movement.
 */
using UnityEngine;
using System.Collections;

public class MovingPlatformInnerTrigger : MonoBehaviour {

    public struct Data {
        public CharacterController controller;
        public Transform transform;
        public float yOffset;
        public Data(CharacterController theController, Transform theTransform, float yOffset) {
            controller = theController;
            transform = theTransform;
            this.yOffset = yOffset;
        }
    }
    Hashtable onPlatform = new Hashtable();
    Vector3 lastPos;
    public float verticalOffset = .25f;
    
    void OnTriggerEnter(Collider other) {
        CharacterController controller = other.GetComponent(typeof(CharacterController)) as CharacterController;

        if (controller == null) { return; }

        Debug.Log("inner trigger"); 
        // The offset from the platform's position to the rider's pivot. For example, height 2,
        // center y 0 and verticalOffset 0.25 give 1 - 0 + 0.25 = 1.25.
        float yOffset = controller.height/2-controller.center.y + verticalOffset;
        Data data = new Data(controller,other.transform,yOffset);

        // Entries are keyed by transform. Hashtable.Add throws ArgumentException if that transform
        // is already present.
        onPlatform.Add(other.transform, data);
    }
    void OnTriggerExit(Collider other) {
        onPlatform.Remove(other.transform);
    }
    void Start() {
        lastPos = transform.position;
    }
    void Update() {
        Vector3 newPos = transform.position;
        float platformTop = newPos.y;
        Vector3 delta = newPos - lastPos;
        float platformY = delta.y;
        delta.y = 0;
        lastPos = newPos;

        foreach (DictionaryEntry value in onPlatform) {
            Data data = (Data)value.Value;
            float objectY = data.controller.velocity.y;
            // A rider rising faster than the platform (both per second) is left alone, so a jump is
            // not pulled back down.
            if (objectY > 0 && objectY > platformY / Time.deltaTime) { continue; }
            Vector3 finalPos = data.transform.position;
            finalPos.y = platformTop + data.yOffset;
            finalPos += delta;
            data.transform.position = finalPos;
        }
    }
}
