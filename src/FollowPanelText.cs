using UnityEngine;

/// <summary>
/// Empty; attaching it adds no behaviour to a panel.
/// </summary>
public class FollowPanelText : MonoBehaviour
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
