using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//UIControl の各パートが使うフィールドと小さなアクセサ
public partial class UIControl : MonoBehaviour
{
}
