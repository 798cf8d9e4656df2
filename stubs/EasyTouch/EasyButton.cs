// Stand-in for EasyTouch's EasyButton: an on-screen button that sends its message to its own
// GameObject on each frame that it is held down; the host holds it through `pressed`.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public bool enable = true;
    public string messageName;
    public bool pressed;

    void Update()
    {
        if (enable && pressed)
            gameObject.SendMessage(messageName);
    }
}
