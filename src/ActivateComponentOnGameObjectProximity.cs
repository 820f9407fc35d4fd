using UnityEngine;

// This MonoBehavior, when applied to some object X, disables a provided
// MonoBehavior Y. Every frame, it calculates if the position of X is within
// the specified ActivationDistance of provided Target object. If so, it activates
// Y (thus it becomes enabled to receive updates). Y is only disabled again when
// it is out of range and Disable is set, so by default Y is best left disabled
// at scene start but is otherwise still useful later in the game.
public class ActivateComponentOnGameObjectProximity : MonoBehaviour
{
    // Some script
    public MonoBehaviour ToActivate;
    public float ActivationDistance;
    public GameObject Target;
    public bool Disable;

    // Use this for initialization
    void Start()
    {
        // Y is forced off at start whatever its editor state, so it only runs once Target comes
        // within range.
        ToActivate.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(Target.transform.position, transform.position);
        // The comparison is strict: exactly at ActivationDistance counts as out of range.
        if(distance < ActivationDistance) {
            ToActivate.enabled = true;
        } else if(Disable) {
            ToActivate.enabled = false;
        }
    }
}
