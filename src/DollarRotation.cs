using UnityEngine;

public class DollarRotation : MonoBehaviour {
    public float rotSpeed;
    
    // Update is called once per frame
    void Update () {
        // PingPong swings the z angle back and forth between 0 and 50 degrees.
        this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, this.transform.eulerAngles.y, Mathf.PingPong(Time.time *rotSpeed, 50));
    }
}
