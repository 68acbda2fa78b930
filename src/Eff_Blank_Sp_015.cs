// The same blank effect as Eff_Blank_Sp_002.
public class Eff_Blank_Sp_015 : Eff_Blank_Sp_002
{
}
