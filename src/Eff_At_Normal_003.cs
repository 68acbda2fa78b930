// Eff_At_Normal_001's attack, with its sound.
public class Eff_At_Normal_003 : Eff_At_Normal_001
{
}
