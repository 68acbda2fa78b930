/*
 * Drives a barrier particle effect. EffectOn and EffectOff play or stop every system in
 * particleSystem_, and UpdateRootPos shifts the effect's root up for the player side or down for
 * the enemy side.
 */
using UnityEngine;

public class BattleEffectBarrier : MonoBehaviour
{
    public enum PARTICLE
    {
        HANIKAMU,
        AURA_OUT,
        LINE,
        AURA_CENTER,
        MAX,
    }

    [SerializeField] GameObject rootPos_;
    /// <summary>
    /// Needs one entry per PARTICLE value, since both loops index it up to PARTICLE.MAX.
    /// </summary>
    [SerializeField] ParticleSystem[] particleSystem_ = new ParticleSystem[(int)PARTICLE.MAX];

    public void EffectOn()
    {
        for ( int i = 0; i < (int)PARTICLE.MAX; i++ )
        {
            particleSystem_[i].Play();
        }
    }
    public void EffectOff()
    {
        for ( int i = 0; i < (int)PARTICLE.MAX; i++ )
        {
            particleSystem_[i].Stop();
        }
    }

    public void UpdateRootPos( ConnectControl.STATUS status_ )
    {
        switch ( status_ )
        {
            case ConnectControl.STATUS.PLAYER:
                rootPos_.transform.localPosition = new Vector3( 0, 0.3f, 0 );
                break;
            case ConnectControl.STATUS.ENEMY:
                rootPos_.transform.localPosition = new Vector3( 0, -0.3f, 0 );
                break;
            // MAX and any other value leave the root where it is.
            case ConnectControl.STATUS.MAX:
            default:
                break;
        }
    }
}
