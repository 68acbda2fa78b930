// The same blank effect as Eff_Blank_Sp_002.
public class Eff_Blank_Sp_013 : Eff_Blank_Sp_002
{
}
