// The same blank effect as Eff_Blank_Sp_012.
public class Eff_Blank_Sp_018 : Eff_Blank_Sp_012
{
}
