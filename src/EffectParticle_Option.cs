using UnityEngine;

public class EffectParticle_Option : MonoBehaviour
{
    //レンダーキュー変更
    [SerializeField]
    private int reQue = 4000;
    [SerializeField]
    private Renderer[] render = new Renderer[10];

    void Start()
    {
        // Loops over every slot in the array; empty slots are skipped.
        for (int i = 0; i < render.Length; i++)
        {
            if (render[i] != null)
            {
                render[i].material.renderQueue = reQue;
            }
        }
    }
	
	void Update ()
    {
	
	}
}
