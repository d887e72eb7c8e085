/*
 * Every frame after updates, even in the editor, moves this object to Target's position plus
 * Offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FollowBody : MonoBehaviour
{
    public Transform Target;
    public Vector3 Offset = new Vector3(-1, 0f, 0f);
    void LateUpdate()
    {
        if (Target == null) return;
        transform.position = Target.position;
        transform.position += Offset;
    }
}
