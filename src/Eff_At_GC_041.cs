// The same effect as Eff_At_GC_040.
public class Eff_At_GC_041 : Eff_At_GC_040
{
}
