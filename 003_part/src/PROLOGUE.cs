/// <summary>
/// Eighteen members, each PROLOGUE_n holding n minus 1, so PROLOGUE_1 is 0 and PROLOGUE_18 is 17.
/// </summary>
[System.Serializable]
public enum PROLOGUE
{
	PROLOGUE_1	= 0,
	PROLOGUE_2	= 1,
	PROLOGUE_3	= 2,
	PROLOGUE_4	= 3,
	PROLOGUE_5	= 4,
	PROLOGUE_6	= 5,
	PROLOGUE_7	= 6,
	PROLOGUE_8	= 7,
	PROLOGUE_9	= 8,
	PROLOGUE_10	= 9,
	PROLOGUE_11	= 10,
	PROLOGUE_12	= 11,
	PROLOGUE_13	= 12,
	PROLOGUE_14	= 13,
	PROLOGUE_15	= 14,
	PROLOGUE_16	= 15,
	PROLOGUE_17	= 16,
	PROLOGUE_18	= 17,
}
