/*
 * Recolours a coin toss effect according to who moves first. Init gives the effect private copies
 * of its materials and assigns them to the models and particle renderers. ChangeColor then blends
 * each copy's _TintColor toward the first- or second-player colour set, or fades that colour out
 * at the end. Init must run before ChangeColor, which writes only to the copies.
 */
using UnityEngine;

public class BattleEffectCoinToss : EffectBase
{
    public enum MAT
    {
        COINTOSS_01,
        COINTOSS_02,
        COINTOSS_04,
        COINTOSS_DUST_01,
        COINTOSS_FLASH_01,
        MAX
    }

    public enum OBJ
    {
        COINTOSS_MODEL_01,
        COINTOSS_MODEL_02,
        COINTOSS_MODEL_03,
        COINTOSS_MODEL_04,
        COINTOSS_DUST_01,
        COINTOSS_DUST_02,
        COINTOSS_FLASH_01,
        COINTOSS_FLASH_02,
        COINTOSS_FLASH_03,
        MAX,
    }

    [SerializeField] GameObject lblObjpos;
    /// <summary>
    /// Black marks a slot whose starting tint has not been read yet. ChangeColor fills it from the
    /// material on its first call.
    /// </summary>
    Color[] baseColor_ = new Color[]
    {
        Color.black,
        Color.black,
        Color.black,
        Color.black,
        Color.black,
    };

    /// <summary>
    /// Target tints for the player going first, one per MAT entry in the same order. matSecondColor
    /// holds the other case.
    /// </summary>
    Color[] matFirstColor = new Color[]
    {
        new Color(23 / 255.0f, 236 / 255.0f, 255 / 255.0f, 126 / 255.0f),
        new Color(4 / 255.0f, 42 / 255.0f, 73 / 255.0f, 126 / 255.0f),
        new Color(0 / 255.0f, 197 / 255.0f, 197 / 255.0f, 0.49803922f),
        new Color(0 / 255.0f, 181 / 255.0f, 255 / 255.0f, 255 / 255.0f),
        new Color(0 / 255.0f, 181 / 255.0f, 255 / 255.0f, 255 / 255.0f),
    };

    Color[] matSecondColor = new Color[]
    {
        new Color(176 / 255.0f, 0 / 255.0f, 26 / 255.0f, 126 / 255.0f),
        new Color(37 / 255.0f, 0 / 255.0f, 26 / 255.0f, 126 / 255.0f),
        new Color(248 / 255.0f, 0 / 255.0f, 26 / 255.0f, 0.49803922f),
        new Color(255 / 255.0f, 51 / 255.0f, 76 / 255.0f, 255 / 255.0f),
        new Color(255 / 255.0f, 51 / 255.0f, 76 / 255.0f, 255 / 255.0f),
    };

    /// <summary>
    /// Chooses the colour set: PLAYER uses matFirstColor, and any other value uses matSecondColor.
    /// </summary>
    [SerializeField] ConnectControl.STATUS first = ConnectControl.STATUS.MAX;
    [SerializeField] Material[] mat_ = new Material[(int)MAT.MAX];
    [SerializeField] Material[] newmat_ = new Material[(int)MAT.MAX];
    [SerializeField] GameObject[] obj_ = new GameObject[(int)OBJ.MAX];

    void Awake()
    {
    }

    /// <summary>
    /// Hides the effect and copies each material with new Material, so tint changes touch only this
    /// instance and not the shared assets. Several objects share one copy: models 01 and 03 both
    /// use COINTOSS_01, both dust emitters use DUST_01, and all three flashes use FLASH_01.
    /// </summary>
    public void Init( ConnectControl.STATUS first_ )
    {
        gameObject.SetActive( false );
        first = first_;
        for ( int i = 0; i < (int)MAT.MAX; i++ )
        {
            newmat_[i] = new Material( mat_[i] );
        }

        for ( int i = 0; i < (int)OBJ.MAX; i++ )
        {
            switch ( (OBJ)i )
            {
                case OBJ.COINTOSS_MODEL_01:
                    obj_[i].GetComponent<MeshRenderer>().material = newmat_[(int)MAT.COINTOSS_01];
                    break;
                case OBJ.COINTOSS_MODEL_02:
                    obj_[i].GetComponent<MeshRenderer>().material = newmat_[(int)MAT.COINTOSS_02];
                    break;
                case OBJ.COINTOSS_MODEL_03:
                    obj_[i].GetComponent<MeshRenderer>().material = newmat_[(int)MAT.COINTOSS_01];
                    break;
                case OBJ.COINTOSS_MODEL_04:
                    obj_[i].GetComponent<MeshRenderer>().material = newmat_[(int)MAT.COINTOSS_04];
                    break;
                case OBJ.COINTOSS_DUST_01:
                    obj_[i].GetComponent<ParticleSystemRenderer>().material = newmat_[(int)MAT.COINTOSS_DUST_01];
                    break;
                case OBJ.COINTOSS_DUST_02:
                    obj_[i].GetComponent<ParticleSystemRenderer>().material = newmat_[(int)MAT.COINTOSS_DUST_01];
                    break;
                case OBJ.COINTOSS_FLASH_01:
                    obj_[i].GetComponent<ParticleSystemRenderer>().material = newmat_[(int)MAT.COINTOSS_FLASH_01];
                    break;
                case OBJ.COINTOSS_FLASH_02:
                    obj_[i].GetComponent<ParticleSystemRenderer>().material = newmat_[(int)MAT.COINTOSS_FLASH_01];
                    break;
                case OBJ.COINTOSS_FLASH_03:
                    obj_[i].GetComponent<ParticleSystemRenderer>().material = newmat_[(int)MAT.COINTOSS_FLASH_01];
                    break;
            }
        }
    }

    public void ChangeColor( float rate_, bool endF = false )
    {
        Color[] setColor_ = ( first == ConnectControl.STATUS.PLAYER ) ? matFirstColor : matSecondColor;
        if ( !endF )
        {
            for ( int i = 0; i < (int)MAT.MAX; i++ )
            {
                // The first call captures the current tint as the blend start; for example, rate_
                // 0.5 gives the midpoint between that tint and the target. A tint that is exactly
                // black is read again on every call.
                if ( baseColor_[i] == Color.black )
                {
                    baseColor_[i] = newmat_[i].GetColor( "_TintColor" );
                }
                Color res_ = Color.Lerp(
                    baseColor_[i],
                    setColor_[i],
                    rate_
                );
                newmat_[i].SetColor( "_TintColor", res_ );
            }

        } else
        {
            // With endF, the blend runs from the target colour to the same colour at zero alpha.
            // So rate_ 1 leaves it fully transparent, while the RGB stays the target's.
            for ( int i = 0; i < (int)MAT.MAX; i++ )
            {
                Color res_ = setColor_[i];
                res_.a = 0;
                res_ = Color.Lerp(
                    setColor_[i],
                    res_,
                    rate_
                );
                newmat_[i].SetColor( "_TintColor", res_ );
            }
        }
    }

    public GameObject GetLblObj()
    {
        return lblObjpos;
    }
}
