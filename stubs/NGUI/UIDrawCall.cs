// Stands in for NGUI's UIDrawCall: what a widget was drawn with. Nothing is drawn, so no widget holds one.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public Material dynamicMaterial;
}
