using UnityEngine;

public class DS_HitEffect : MonoBehaviour
{

    public float timeActive = 1f;

    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, timeActive);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
