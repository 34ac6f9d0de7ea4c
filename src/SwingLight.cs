using UnityEngine;

/// <summary>
/// Moves the object back and forth around centerPos along swingRange.
/// </summary>
public class SwingLight : MonoBehaviour
{
    public Vector3 centerPos;
    public Vector3 swingRange;
    public float swingTime;

    Transform tf;

    // Start is called before the first frame update
    void Start()
    {
        tf = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // One full swing every swingTime seconds; a swingTime of 0 gives a division by zero.
        tf.localPosition = centerPos + swingRange * Mathf.Sin((Time.time * Mathf.PI * 2) / swingTime);


    }
}
