// Stands in for NGUI's UIDragDropItem: marks an object that can be dragged and dropped (nothing is dragged here).
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
}
