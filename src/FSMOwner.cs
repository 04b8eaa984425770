using UnityEngine;

/*---------------------------------------------*/
//状态机的持有者（Field、Grid）
/*---------------------------------------------*/
public class FSMOwner : MonoBehaviour
{
}
