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
        // Loops a fixed 10 slots, so the array must hold at least 10; empty slots are skipped.
        for (int i = 0; i < 10; i++)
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
