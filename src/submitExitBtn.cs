using UnityEngine;

/// <summary>
/// Has no behaviour, because Start and Update are empty.
/// </summary>
public class submitExitBtn : MonoBehaviour
{
    void Start()
    {


    }

    void Update()
    {

    }

}
