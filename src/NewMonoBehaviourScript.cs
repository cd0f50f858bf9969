using UnityEngine;

/// <summary>
/// Holds no state and does nothing at start or per frame.
/// </summary>
public class NewMonoBehaviourScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
