/// <summary>
/// Holds achievement identifiers as string constants: one plain and one expert entry for each of
/// taosin, shedo, lapis, eg_union and magna, plus achievement_. Being const, each value is compiled
/// into any code that reads it, so changing one means rebuilding that code.
/// </summary>
public static class GPGSIds
{
    public const string achievement_taosin = "YOUR_ACHIEVEMENT_ID_TAOSIN";
    public const string achievement_shedo_expert = "YOUR_ACHIEVEMENT_ID_SHEDO_EXPERT";
    public const string achievement_lapis_expert = "YOUR_ACHIEVEMENT_ID_LAPIS_EXPERT";
    public const string achievement_taosin_expert = "YOUR_ACHIEVEMENT_ID_TAOSIN_EXPERT";
    public const string achievement_eg_union = "YOUR_ACHIEVEMENT_ID_EG_UNION";
    public const string achievement_magna = "YOUR_ACHIEVEMENT_ID_MAGNA";
    public const string achievement_lapis = "YOUR_ACHIEVEMENT_ID_LAPIS";
    public const string achievement_ = "YOUR_ACHIEVEMENT_ID_GENERAL";
    public const string achievement_eg_union_expert = "YOUR_ACHIEVEMENT_ID_EG_UNION_EXPERT";
    public const string achievement_magna_expert = "YOUR_ACHIEVEMENT_ID_MAGNA_EXPERT";
    public const string achievement_shedo = "YOUR_ACHIEVEMENT_ID_SHEDO";
}
