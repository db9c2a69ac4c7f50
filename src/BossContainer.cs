using UnityEngine;

public class BossContainer : MonoBehaviour
{
    public Transform container;
    public GameObject uimanager;


    // Start is called before the first frame update
    void Start()
    {
        uimanager = GameObject.Find("Canvas");
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so Victory is called again on each frame after the boss group empties,
        // not just once.
        if (container.childCount <= 0)
        {
            uimanager.GetComponent<UIManager>().Victory();
        }
    }
}
