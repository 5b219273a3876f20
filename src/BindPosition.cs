/*
 * Keeps this object at tf's world position on every physics step, copying position only and not
 * rotation; tf has to be assigned.
 */
using UnityEngine;

public class BindPosition : MonoBehaviour {
    //绑定物的位置

    public  Transform tf;
    public void FixedUpdate()
    {
        if (transform.position != tf.position)
        {
            transform.position = tf.position;
        }
    }
}
