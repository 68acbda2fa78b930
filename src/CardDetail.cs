/// <summary>
/// デッキ編集の絞り込みでサーバーに送るカードの属性の番号。番号は TCGCommon の同じ属性と同じ。
/// </summary>
public class CardDetail
{
	//カードの種類（TCGCommon.CARDTYPE）
	public enum CardKind
	{
		/// <summary>
		/// Each value equals the TCGCommon value it mirrors, so casting between the two enums keeps
		/// the meaning.
		/// </summary>
		me_unit = (int)TCGCommon.CARDTYPE.UNIT,
		me_magic = (int)TCGCommon.CARDTYPE.SPELL,
		me_trap = (int)TCGCommon.CARDTYPE.TRAP,
	}

	//陣営（TCGCommon.COUNTRY）
	public enum Nation
	{
		/// <summary>
		/// Nation1 stands for no nation, and Nation2 to Nation6 take the numbers of the five named
		/// countries.
		/// </summary>
		Nation1 = (int)TCGCommon.COUNTRY.NONE,
		Nation2 = (int)TCGCommon.COUNTRY.LAPIS,
		Nation3 = (int)TCGCommon.COUNTRY.TAOSIN,
		Nation4 = (int)TCGCommon.COUNTRY.SHEDO,
		Nation5 = (int)TCGCommon.COUNTRY.MAGNA,
		Nation6 = (int)TCGCommon.COUNTRY.UNION,
	}

	//科目（TCGCommon.CARDEDU）
	public enum Subject
	{
		/// <summary>
		/// The subject names differ from TCGCommon's in places (MECHANICAL for MACHINE), but the
		/// numbers are the same.
		/// </summary>
		SUBJECT_BIOLOGY = (int)TCGCommon.CARDEDU.BIOLOGY,
		SUBJECT_MECHANICAL = (int)TCGCommon.CARDEDU.MACHINE,
		SUBJECT_SCIENCE = (int)TCGCommon.CARDEDU.SCIENCE,
		SUBJECT_MEDICAL = (int)TCGCommon.CARDEDU.MEDICAL,
		SUBJECT_CULTURE = (int)TCGCommon.CARDEDU.CULTURE,
	}

	//種族（TCGCommon.CARDKIND）
	public enum Kind
	{
		KIND_NONE = (int)TCGCommon.CARDKIND.NONE,
		KIND_BEAST = (int)TCGCommon.CARDKIND.BEAST,
		KIND_CHIMERA = (int)TCGCommon.CARDKIND.CHIMERA,
		KIND_MACHINE = (int)TCGCommon.CARDKIND.MACHINE,
		KIND_SCIENTIST = (int)TCGCommon.CARDKIND.SCIENTIST,
		KIND_DOCTOR = (int)TCGCommon.CARDKIND.DOCTOR,
		KIND_DRAGON = (int)TCGCommon.CARDKIND.DRAGON,
		/// <summary>
		/// SOLGER is WARRIOR's number and DEMONS is DEVEL's; only the numeric value is sent, not
		/// the name.
		/// </summary>
		KIND_SOLGER = (int)TCGCommon.CARDKIND.WARRIOR,
		KIND_ASSASIN = (int)TCGCommon.CARDKIND.ASSASSIN,
		KIND_DEMONS = (int)TCGCommon.CARDKIND.DEVEL,
	}

	//地上・地下
	public enum MapSetType
	{
		/// <summary>
		/// MAP starts at 1, so UNDERGROUND is 2 and 0 is not a value of this enum.
		/// </summary>
		MAP = 1,
		UNDERGROUND,
	}
}
