/*
 * Invokes Task on every frame the object sits within 0.5 units of targetPos, and keeps repeating
 * until Task is cleared.
 */
using UnityEngine;

public class ObjToTarget : MonoBehaviour{

    public delegate void Condition();

    public Vector3 targetPos = Vector3.zero;
    public Condition Task;


    void Update() {
        if (Vector3.Distance(this.transform.position,this.targetPos) < 0.5f && Task != null) {
            Task.Invoke();
        }
    }
}
