// Eff_At_Normal_009's attack, with another sound.
public class Eff_At_Normal_013 : Eff_At_Normal_009
{
    protected override void PlayHitSe()
    {
        ConnectControl.self.StartSe(SoundConfig.SE_Type.SHOOT_1);
    }
}
