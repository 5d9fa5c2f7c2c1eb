/*
 * Reads and writes fields of tone, word-alignment, intonation, Viterbi-summary, utterance,
 * phoneme-labeling and grader records through raw pointers, at fixed byte offsets. Most methods
 * either read or write a value at a constant offset, return the address of a member embedded in
 * the record, or follow a 32-bit address stored in the record to an array and step through it at a
 * fixed element size. Addresses are kept as 32-bit ints, so the layouts assume 32-bit pointers,
 * and any change to a record's layout must be matched in every offset used here. Each deleting
 * destructor runs its type's teardown call first and frees the record only when bit 0 of its flag
 * is set. The Assign and copy helpers copy plain fields word by word and pass embedded members to
 * helper calls.
 */
using System;

internal partial class Module1
{
	/// <summary>
	/// F0Max, F0Min and Span take three adjacent 8-byte slots at byte offsets 64, 72 and 80 (8*8,
	/// 9*8 and 10*8).
	/// </summary>
	internal static unsafe void CToneSegmentInformation_SetF0Max(CToneSegmentInformation* a, double f)
	{
		*(double*)((nint)a + 8 * 8) = f;
	}

	internal static unsafe void CToneSegmentInformation_SetF0Min(CToneSegmentInformation* a, double f)
	{
		*(double*)((nint)a + 9 * 8) = f;
	}

	internal static unsafe void CToneSegmentInformation_SetSpan(CToneSegmentInformation* a, double f)
	{
		*(double*)((nint)a + 10 * 8) = f;
	}

	/// <summary>
	/// prt tears the record down first, and only bit 0 of b decides whether its memory is also
	/// released: b = 1 or 3 frees it, b = 0 or 2 does not. The pointer passed in is returned in
	/// both cases, so after a freeing call it no longer refers to live memory.
	/// </summary>
	internal static unsafe void* CToneSegmentInformation_DeletingDestructor(CToneSegmentInformation* a, uint b)
	{
		prt(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe uint ibc(CToneInformation* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	/// <summary>
	/// Subtracts the int at offset 12 from the int at offset 16; with 5 and 9 stored there the
	/// result is 4. If the word at 16 is the smaller one, the negative difference wraps when cast
	/// to uint, so 3 - 5 comes back as 4294967294.
	/// </summary>
	internal static unsafe uint ibd(CToneInformation* a)
	{
		return (uint)(*(int*)((nint)a + 16) - *(int*)((nint)a + 12));
	}

	internal static unsafe void ibe(CToneInformation* a, uint n)
	{
		*(int*)((nint)a + 8) = (int)n;
	}

	internal static unsafe uint ibf(CToneInformation* a)
	{
		return (uint)(*(int*)((nint)a + 12));
	}

	internal static unsafe void ibg(CToneInformation* a, uint n)
	{
		*(int*)((nint)a + 12) = (int)n;
	}

	internal static unsafe uint ibh(CToneInformation* a)
	{
		return (uint)(*(int*)((nint)a + 16));
	}

	internal static unsafe void ibi(CToneInformation* a, uint n)
	{
		*(int*)((nint)a + 16) = (int)n;
	}

	/// <summary>
	/// The member embedded at offset 40 keeps a start address at 40+12 and an end address at 40+16,
	/// and their distance divided by the 88-byte element size gives the count. An 880-byte span
	/// gives 10, and any remainder smaller than 88 bytes is dropped by the integer division.
	/// </summary>
	internal static unsafe int CToneInformation_GetToneSegmentCount(CToneInformation* a)
	{
		return (*(int*)((nint)a + 40 + 16) - *(int*)((nint)a + 40 + 12)) / 88;
	}

	internal static unsafe CToneSegmentInformation* CToneInformation_GetToneSegment(CToneInformation* a, int i)
	{
		// Because i is compared as unsigned, a negative index such as -1 becomes 4294967295 and
		// fails the check just as an index past the end does.
		if ((uint)i >= (uint)((*(int*)((nint)a + 40 + 16) - *(int*)((nint)a + 40 + 12)) / 88))
		{
			_invalid_parameter_noinfo();
		}
		// Same stride as CToneInformation_GetToneSegmentCount: element i starts i * 88 bytes past
		// the word at 40+12, so element 2 is 176 bytes in.
		return (CToneSegmentInformation*)(i * 88 + *(int*)((nint)a + 40 + 12));
	}

	internal static unsafe CToneSegmentInformation* CToneInformation_GetToneSegmentConst(CToneInformation* a, int i)
	{
		if ((uint)i >= (uint)((*(int*)((nint)a + 40 + 16) - *(int*)((nint)a + 40 + 12)) / 88))
		{
			_invalid_parameter_noinfo();
		}
		// Identical to CToneInformation_GetToneSegment, including the range check.
		return (CToneSegmentInformation*)(i * 88 + *(int*)((nint)a + 40 + 12));
	}

	/// <summary>
	/// Returns the address of the same embedded member whose start and end words the count and
	/// element getters read, not a copy of it.
	/// </summary>
	internal static unsafe std.fd* CToneInformation_GetToneSegments(CToneInformation* a)
	{
		return (std.fd*)((nint)a + 40);
	}

	internal static unsafe std.fd* CToneInformation_GetToneSegmentsConst(CToneInformation* a)
	{
		return (std.fd*)((nint)a + 40);
	}

	/// <summary>
	/// The doubles at offsets 24 and 32 lie between the int at 16 and the segment container at 40.
	/// ibm and ibn read and write the first, and ibo and ibp read and write the second.
	/// </summary>
	internal static unsafe double ibm(CToneInformation* a)
	{
		return *(double*)((nint)a + 24);
	}

	internal static unsafe void ibn(CToneInformation* a, double f)
	{
		*(double*)((nint)a + 24) = f;
	}

	internal static unsafe double ibo(CToneInformation* a)
	{
		return *(double*)((nint)a + 32);
	}

	internal static unsafe void ibp(CToneInformation* a, double f)
	{
		*(double*)((nint)a + 32) = f;
	}

	internal static unsafe int ibq(CToneInformation* a)
	{
		return *(int*)((nint)a + 64);
	}

	internal static unsafe void ibr(CToneInformation* a, int n)
	{
		*(int*)((nint)a + 64) = n;
	}

	/// <summary>
	/// The five per-tone info members sit at offsets 72, 176, 336, 440 and 600, which leaves gaps
	/// of 104, 160, 104 and 160 bytes between them. Changing the size of any one of them moves
	/// every later offset, including those in the Const variants.
	/// </summary>
	internal static unsafe CMatchPitchWithTone0Info* CToneInformation_GetMatchPitchWithTone0Info(CToneInformation* a)
	{
		return (CMatchPitchWithTone0Info*)((nint)a + 72);
	}

	internal static unsafe CMatchPitchWithTone1Info* CToneInformation_GetMatchPitchWithTone1Info(CToneInformation* a)
	{
		return (CMatchPitchWithTone1Info*)((nint)a + 176);
	}

	internal static unsafe CMatchPitchWithTone2Info* CToneInformation_GetMatchPitchWithTone2Info(CToneInformation* a)
	{
		return (CMatchPitchWithTone2Info*)((nint)a + 336);
	}

	internal static unsafe CMatchPitchWithTone3Info* CToneInformation_GetMatchPitchWithTone3Info(CToneInformation* a)
	{
		return (CMatchPitchWithTone3Info*)((nint)a + 440);
	}

	internal static unsafe CMatchPitchWithTone4Info* CToneInformation_GetMatchPitchWithTone4Info(CToneInformation* a)
	{
		return (CMatchPitchWithTone4Info*)((nint)a + 600);
	}

	internal static unsafe CMatchPitchWithTone0Info* CToneInformation_GetMatchPitchWithTone0InfoConst(CToneInformation* a)
	{
		// Returns the same address as CToneInformation_GetMatchPitchWithTone0Info; the Const
		// accessors mirror their counterparts exactly.
		return (CMatchPitchWithTone0Info*)((nint)a + 72);
	}

	internal static unsafe CMatchPitchWithTone1Info* CToneInformation_GetMatchPitchWithTone1InfoConst(CToneInformation* a)
	{
		return (CMatchPitchWithTone1Info*)((nint)a + 176);
	}

	internal static unsafe CMatchPitchWithTone2Info* CToneInformation_GetMatchPitchWithTone2InfoConst(CToneInformation* a)
	{
		return (CMatchPitchWithTone2Info*)((nint)a + 336);
	}

	internal static unsafe CMatchPitchWithTone3Info* CToneInformation_GetMatchPitchWithTone3InfoConst(CToneInformation* a)
	{
		return (CMatchPitchWithTone3Info*)((nint)a + 440);
	}

	internal static unsafe CMatchPitchWithTone4Info* CToneInformation_GetMatchPitchWithTone4InfoConst(CToneInformation* a)
	{
		return (CMatchPitchWithTone4Info*)((nint)a + 600);
	}

	/// <summary>
	/// Only the int at offset 4 is copied, and the first four bytes of a are left as they were.
	/// </summary>
	internal static unsafe CToneRecog* CToneRecog_Assign(CToneRecog* a, CToneRecog* b)
	{
		*(int*)((nint)a + 4) = *(int*)((nint)b + 4);
		return a;
	}

	internal static unsafe void* CToneRecog_DeletingDestructor(CToneRecog* a, uint b)
	{
		prs(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	/// <summary>
	/// Offset 0 holds the word's address as a 32-bit int. CWordAlignInfo_SetWord writes it back by
	/// truncating the pointer to int.
	/// </summary>
	internal static unsafe CWord* CWordAlignInfo_GetWord(CWordAlignInfo* a)
	{
		return (CWord*)(*(int*)a);
	}

	internal static unsafe ATL.bg* icc(CWordAlignInfo* a)
	{
		return (ATL.bg*)((nint)a + 4);
	}

	/// <summary>
	/// Passes the address of the member at offset 4, the same one icc returns, to ppm after casting
	/// it as ATL.df, and returns ppm's result as uint.
	/// </summary>
	internal static unsafe uint icd(CWordAlignInfo* a)
	{
		return (uint)ppm((ATL.df*)((nint)a + 4));
	}

	internal static unsafe int ice(CWordAlignInfo* a)
	{
		return *(int*)((nint)a + 8);
	}

	internal static unsafe void CWordAlignInfo_SetWord(CWordAlignInfo* a, CWord* pWord)
	{
		*(int*)a = (int)pWord;
	}

	internal static unsafe void ich(CWordAlignInfo* a, int n)
	{
		*(int*)((nint)a + 8) = n;
	}

	internal static unsafe int icj(CWordAlignInfo* a)
	{
		return *(int*)((nint)a + 20);
	}

	internal static unsafe uint* qnb(CWordAlignInfo* a, uint i)
	{
		// Indexes a 4-byte array whose base address is stored at offset 28, so i = 3 gives base +
		// 12. There is no range check. i * 4u is computed in uint before the cast.
		return (uint*)((int)(i * 4u) + *(int*)((nint)a + 28));
	}

	internal static unsafe uint* qnc(CWordAlignInfo* a)
	{
		return (uint*)(*(int*)((nint)a + 28));
	}

	internal static unsafe uint* qnd(CWordAlignInfo* a)
	{
		// Returns base + 4 * (int at offset 20), the value icj returns, so the addresses from qnc
		// and qnd enclose that many entries. A value of 5 gives base + 20.
		return (uint*)(*(int*)((nint)a + 20) * 4 + *(int*)((nint)a + 28));
	}

	internal static unsafe double ico(CWordAlignInfo* a)
	{
		return *(double*)((nint)a + 32);
	}

	internal static unsafe bool icp(CWordAlignInfo* a)
	{
		// The flag is stored as a single byte at offset 40, and any nonzero byte reads as true.
		// icq always writes exactly 1 or 0.
		return *(byte*)((nint)a + 40) != 0;
	}

	internal static unsafe void icq(CWordAlignInfo* a, bool b)
	{
		*(byte*)((nint)a + 40) = (byte)(b ? 1 : 0);
	}

	internal static unsafe int icr(CWordAlignInfo* a)
	{
		return *(int*)((nint)a + 44);
	}

	internal static unsafe void ics(CWordAlignInfo* a, int n)
	{
		*(int*)((nint)a + 44) = n;
	}

	internal static unsafe bool* ict(CWordAlignInfo* a)
	{
		return (bool*)(*(int*)((nint)a + 48));
	}

	internal static unsafe std.fe* icu(CWordAlignInfo* a)
	{
		// icu and qne return the same address, offset 52.
		return (std.fe*)((nint)a + 52);
	}

	internal static unsafe std.fe* qne(CWordAlignInfo* a)
	{
		return (std.fe*)((nint)a + 52);
	}

	internal static unsafe void icw(CWordAlignInfoArray* a)
	{
		prr(a);
	}

	internal static unsafe uint icx(CWordAlignInfoArray* a)
	{
		return (uint)(*(int*)((nint)a + 4));
	}

	internal static unsafe CWordAlignInfo* CWordAlignInfoArray_GetWordAlignInfo(CWordAlignInfoArray* a, uint i)
	{
		// Elements are 80 bytes apart, starting from the base address stored at offset 0, so
		// element 2 is at base + 160. Unlike the tone-segment getter, i is not checked against icx
		// or any other field. The Const variant computes the same address.
		return (CWordAlignInfo*)((int)(i * 80u) + *(int*)a);
	}

	internal static unsafe CWordAlignInfo* CWordAlignInfoArray_GetWordAlignInfoConst(CWordAlignInfoArray* a, uint i)
	{
		return (CWordAlignInfo*)((int)(i * 80u) + *(int*)a);
	}

	internal static unsafe uint icz(CWordAlignInfoArray* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	internal static unsafe uint ida(CWordAlignInfoArray* a)
	{
		return (uint)(*(int*)((nint)a + 12));
	}

	internal static unsafe uint idb(CWordAlignInfoArray* a)
	{
		return (uint)(*(int*)((nint)a + 16));
	}

	internal static unsafe float idc(CWordAlignInfoArray* a)
	{
		return *(float*)((nint)a + 20);
	}

	/// <summary>
	/// idd writes the uint that idb reads at offset 16, and ide writes the float that idc reads at
	/// offset 20.
	/// </summary>
	internal static unsafe void idd(CWordAlignInfoArray* a, uint n)
	{
		*(int*)((nint)a + 16) = (int)n;
	}

	internal static unsafe void ide(CWordAlignInfoArray* a, float f)
	{
		*(float*)((nint)a + 20) = f;
	}

	internal static unsafe bool* idf(CWordAlignInfoArray* a)
	{
		return (bool*)(*(int*)((nint)a + 24));
	}

	internal static unsafe void idg(CIntonation* a)
	{
		prq(a);
	}

	internal static unsafe int idh(CIntonation* a)
	{
		return *(int*)a;
	}

	internal static unsafe float* idi(CIntonation* a)
	{
		// Each float* getter here reads a 32-bit address stored in the intonation record (offsets
		// 12 through 36, then 52, 56, 68 and 72) and returns it unchanged. A stored zero comes
		// back as null, and nothing follows the pointer.
		return (float*)(*(int*)((nint)a + 12));
	}

	internal static unsafe float* idj(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 16));
	}

	internal static unsafe float* idk(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 20));
	}

	internal static unsafe float* idl(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 24));
	}

	internal static unsafe float* idm(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 28));
	}

	internal static unsafe float* idn(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 32));
	}

	internal static unsafe float* ido(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 36));
	}

	internal static unsafe int idp(CIntonation* a)
	{
		return *(int*)((nint)a + 40);
	}

	internal static unsafe ACCENT* CIntonation_GetAccents(CIntonation* a)
	{
		// The ACCENT array address is stored at offset 44 and the PHRASE array address at 60. Both
		// are returned as stored, with no length attached.
		return (ACCENT*)(*(int*)((nint)a + 44));
	}

	internal static unsafe int idr(CIntonation* a)
	{
		return *(int*)((nint)a + 48);
	}

	internal static unsafe float* ids(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 52));
	}

	internal static unsafe float* idt(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 56));
	}

	internal static unsafe PHRASE* CIntonation_GetPhrases(CIntonation* a)
	{
		return (PHRASE*)(*(int*)((nint)a + 60));
	}

	internal static unsafe int idv(CIntonation* a)
	{
		return *(int*)((nint)a + 64);
	}

	internal static unsafe float* idw(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 68));
	}

	internal static unsafe float* idx(CIntonation* a)
	{
		return (float*)(*(int*)((nint)a + 72));
	}

	internal static unsafe float idy(CIntonation* a)
	{
		return *(float*)((nint)a + 76);
	}

	/// <summary>
	/// Copies a 48-byte frame record field by field: the ints at 0, 4, 24, 40 and 44 and the
	/// doubles at 8, 16 and 32. Bytes 28 to 31, between the int at 24 and the double at 32, are not
	/// copied.
	/// </summary>
	internal static unsafe CUttViterbiSummary.CFrameViterbiSummary* iea(CUttViterbiSummary.CFrameViterbiSummary* a, CUttViterbiSummary.CFrameViterbiSummary* F)
	{
		*(int*)a = *(int*)F;
		*(int*)((nint)a + 4) = *(int*)((nint)F + 4);
		*(double*)((nint)a + 8) = *(double*)((nint)F + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)F + 16);
		*(int*)((nint)a + 24) = *(int*)((nint)F + 24);
		*(double*)((nint)a + 32) = *(double*)((nint)F + 32);
		*(int*)((nint)a + 40) = *(int*)((nint)F + 40);
		*(int*)((nint)a + 44) = *(int*)((nint)F + 44);
		return a;
	}

	/// <summary>
	/// Same field-by-field copy as iea, byte for byte.
	/// </summary>
	internal static unsafe CUttViterbiSummary.CFrameViterbiSummary* ieb(CUttViterbiSummary.CFrameViterbiSummary* a, CUttViterbiSummary.CFrameViterbiSummary* F)
	{
		*(int*)a = *(int*)F;
		*(int*)((nint)a + 4) = *(int*)((nint)F + 4);
		*(double*)((nint)a + 8) = *(double*)((nint)F + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)F + 16);
		*(int*)((nint)a + 24) = *(int*)((nint)F + 24);
		*(double*)((nint)a + 32) = *(double*)((nint)F + 32);
		*(int*)((nint)a + 40) = *(int*)((nint)F + 40);
		*(int*)((nint)a + 44) = *(int*)((nint)F + 44);
		return a;
	}

	internal static unsafe CUttViterbiSummary* CUttViterbiSummary_Assign(CUttViterbiSummary* a, CUttViterbiSummary* s)
	{
		return a;
	}

	internal static unsafe uint iee(CUttViterbiSummary* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	internal static unsafe uint CUttViterbiSummary_GetNumWords(CUttViterbiSummary* a)
	{
		return (uint)(*(int*)((nint)a + 24));
	}

	internal static unsafe double ieg(CUttViterbiSummary* a)
	{
		return *(double*)((nint)a + 16);
	}

	internal static unsafe CUttViterbiSummary.CFrameViterbiSummary* CUttViterbiSummary_GetFrameSummaries(CUttViterbiSummary* a)
	{
		return (CUttViterbiSummary.CFrameViterbiSummary*)(*(int*)((nint)a + 32));
	}

	internal static unsafe CUttViterbiSummary.CFrameViterbiSummary* CUttViterbiSummary_GetFrameSummariesConst(CUttViterbiSummary* a)
	{
		return (CUttViterbiSummary.CFrameViterbiSummary*)(*(int*)((nint)a + 32));
	}

	internal static unsafe CUttViterbiSummary.CFrameViterbiSummary* CUttViterbiSummary_GetFrameSummary(CUttViterbiSummary* a, uint i)
	{
		// The frame array starts at the address stored at offset 32 and uses 48-byte elements, the
		// same size iea copies, so frame 3 is at base + 144. There is no range check.
		return (CUttViterbiSummary.CFrameViterbiSummary*)((int)(i * 48u) + *(int*)((nint)a + 32));
	}

	internal static unsafe double iek(CUttViterbiSummary* a)
	{
		double b;
		// Averages the double at offset 16 over the word count at offset 24. A total of 12.0 over
		// 4 words gives 3.0.
		uint nWords = (uint)(*(int*)((nint)a + 24));
		if (nWords > 0u)
		{
			b = *(double*)((nint)a + 16) / nWords;
		}
		else
		{
			// With no words the method returns 0 rather than dividing by zero.
			b = 0d;
		}
		return b;
	}

	internal static unsafe CUttViterbiSummary.CWordViterbiSummary* CUttViterbiSummary_GetWordSummary(CUttViterbiSummary* a, uint i)
	{
		// The word-summary array starts at the address stored at offset 28 and uses 24-byte
		// elements, so word 2 is at base + 48. There is no range check.
		return (CUttViterbiSummary.CWordViterbiSummary*)((int)(i * 24u) + *(int*)((nint)a + 28));
	}

	internal static unsafe double iem(CUttViterbiSummary* a)
	{
		return *(double*)((nint)a + 40);
	}

	internal static unsafe double ien(CUttViterbiSummary* a)
	{
		return *(double*)((nint)a + 48);
	}

	/// <summary>
	/// Writes the total that iek divides, so later averages change with it.
	/// </summary>
	internal static unsafe void ieo(CUttViterbiSummary* a, double f)
	{
		*(double*)((nint)a + 16) = f;
	}

	internal static unsafe CUttViterbiSummary.CWordViterbiSummary* CUttViterbiSummary_GetWordSummaryConst(CUttViterbiSummary* a, uint i)
	{
		return (CUttViterbiSummary.CWordViterbiSummary*)((int)(i * 24u) + *(int*)((nint)a + 28));
	}

	internal static unsafe CUttViterbiSummary.CFrameViterbiSummary* CUttViterbiSummary_GetFrameSummaryConst(CUttViterbiSummary* a, uint i)
	{
		return (CUttViterbiSummary.CFrameViterbiSummary*)((int)(i * 48u) + *(int*)((nint)a + 32));
	}

	internal static unsafe void iep(CUttViterbiSummary* a, double f)
	{
		*(double*)((nint)a + 40) = f;
	}

	internal static unsafe void ieq(CUttViterbiSummary* a, double f)
	{
		*(double*)((nint)a + 48) = f;
	}

	internal static unsafe void* CUttViterbiSummary_DeletingDestructor(CUttViterbiSummary* a, uint b)
	{
		prp(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe void break_point_Destruct(break_point* a)
	{
		// Only the member at offset 16 is passed to ppn, and the four ints before it get no
		// teardown.
		ppn((ATL.bg*)((nint)a + 16));
	}

	/// <summary>
	/// The ints at offsets 0, 4, 8 and 12 are copied directly, while the member at 16 is passed to
	/// ppg together with b's member rather than copied bitwise.
	/// </summary>
	internal static unsafe break_point* break_point_CopyConstruct(break_point* a, break_point* b)
	{
		*(int*)a = *(int*)b;
		*(int*)((nint)a + 4) = *(int*)((nint)b + 4);
		*(int*)((nint)a + 8) = *(int*)((nint)b + 8);
		*(int*)((nint)a + 12) = *(int*)((nint)b + 12);
		ppg((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
		return a;
	}

	internal static unsafe break_point* break_point_Assign(break_point* a, break_point* b)
	{
		*(int*)a = *(int*)b;
		*(int*)((nint)a + 4) = *(int*)((nint)b + 4);
		*(int*)((nint)a + 8) = *(int*)((nint)b + 8);
		*(int*)((nint)a + 12) = *(int*)((nint)b + 12);
		// Same as break_point_CopyConstruct except that the member at 16 goes through ppe.
		ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
		return a;
	}

	internal static unsafe uint iex(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 56));
	}

	internal static unsafe uint iey(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 60));
	}

	internal static unsafe uint iez(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 52));
	}

	internal static unsafe CWaveFrame* CUtterance_GetWaveFrame(CUtterance* a, uint i)
	{
		// Wave frames are 88 bytes apart, starting from the address stored at offset 64, so frame
		// 10 is at base + 880. Neither this getter nor its Const variant checks i.
		return (CWaveFrame*)((int)(i * 88u) + *(int*)((nint)a + 64));
	}

	internal static unsafe CWaveFrame* CUtterance_GetWaveFrameConst(CUtterance* a, uint i)
	{
		return (CWaveFrame*)((int)(i * 88u) + *(int*)((nint)a + 64));
	}

	internal static unsafe CWaveFrame* CUtterance_GetWaveFrames(CUtterance* a)
	{
		return (CWaveFrame*)(*(int*)((nint)a + 64));
	}

	internal static unsafe CWaveFrameDef* CUtterance_GetWaveFrameDef(CUtterance* a)
	{
		// The wave-frame definition at offset 32 and the phoneme labeling at offset 96 are
		// embedded in the utterance, so their addresses are computed. The dictionary at 232 and
		// the phoneme database at 236, by contrast, are read from stored pointers.
		return (CWaveFrameDef*)((nint)a + 32);
	}

	internal static unsafe CPhonemeLabeling* CUtterance_GetPhonemeLabeling(CUtterance* a)
	{
		return (CPhonemeLabeling*)((nint)a + 96);
	}

	internal static unsafe CWaveFrameDef* CUtterance_GetWaveFrameDefConst(CUtterance* a)
	{
		return (CWaveFrameDef*)((nint)a + 32);
	}

	internal static unsafe CPhonemeLabeling* CUtterance_GetPhonemeLabelingConst(CUtterance* a)
	{
		return (CPhonemeLabeling*)((nint)a + 96);
	}

	internal static unsafe CDictionary* CUtterance_GetDictionary(CUtterance* a)
	{
		return (CDictionary*)(*(int*)((nint)a + 232));
	}

	/// <summary>
	/// Only stores the address as a 32-bit int. Nothing here releases the previous value or takes
	/// ownership of the new one.
	/// </summary>
	internal static unsafe void CUtterance_SetDictionary(CUtterance* a, CDictionary* Dict)
	{
		*(int*)((nint)a + 232) = (int)Dict;
	}

	internal static unsafe CPhonemeDB* CUtterance_GetPhonemeDB(CUtterance* a)
	{
		return (CPhonemeDB*)(*(int*)((nint)a + 236));
	}

	internal static unsafe CWordAlignInfoArray* CUtterance_GetWordAlignInfoArray(CUtterance* a)
	{
		return (CWordAlignInfoArray*)((nint)a + 344);
	}

	internal static unsafe CWordAlignInfoArray* CUtterance_GetWordAlignInfoArrayConst(CUtterance* a)
	{
		return (CWordAlignInfoArray*)((nint)a + 344);
	}

	internal static unsafe float ifk(CUtterance* a)
	{
		return *(float*)((nint)a + 72);
	}

	internal static unsafe float ifl(CUtterance* a)
	{
		return *(float*)((nint)a + 76);
	}

	internal static unsafe float ifm(CUtterance* a)
	{
		return *(float*)((nint)a + 80);
	}

	internal static unsafe uint ifn(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 84));
	}

	internal static unsafe uint ifo(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 88));
	}

	internal static unsafe uint ifp(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 92));
	}

	internal static unsafe CUttViterbiSummary* CUtterance_GetViterbiSummary(CUtterance* a)
	{
		// The Viterbi summary is embedded at offset 376, after the word-alignment array at 344,
		// and both Viterbi getters return that same address.
		return (CUttViterbiSummary*)((nint)a + 376);
	}

	internal static unsafe CUttViterbiSummary* CUtterance_GetViterbiSummaryConst(CUtterance* a)
	{
		return (CUttViterbiSummary*)((nint)a + 376);
	}

	internal static unsafe void CUtterance_SetPhonemeDB(CUtterance* a, CPhonemeDB* PhonemeDB)
	{
		*(int*)((nint)a + 236) = (int)PhonemeDB;
	}

	/// <summary>
	/// The ATL.bg members at offsets 12, 16, 20 and 28 are paired with the setters ify, ifz, iga
	/// and igc, which pass a C string to ppe on the same addresses. The uint at 24 between them is
	/// read by ifv and written by igb.
	/// </summary>
	internal static unsafe ATL.bg* ifs(CUtterance* a)
	{
		return (ATL.bg*)((nint)a + 12);
	}

	internal static unsafe ATL.bg* ift(CUtterance* a)
	{
		return (ATL.bg*)((nint)a + 16);
	}

	internal static unsafe ATL.bg* ifu(CUtterance* a)
	{
		return (ATL.bg*)((nint)a + 20);
	}

	internal static unsafe uint ifv(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 24));
	}

	internal static unsafe ATL.bg* ifw(CUtterance* a)
	{
		return (ATL.bg*)((nint)a + 28);
	}

	/// <summary>
	/// The double at offset 336 is read by ifx and written by igd, and sits directly before the
	/// word-alignment array at 344.
	/// </summary>
	internal static unsafe double ifx(CUtterance* a)
	{
		return *(double*)((nint)a + 336);
	}

	internal static unsafe void ify(CUtterance* a, sbyte* @string)
	{
		ppe((ATL.bg*)((nint)a + 12), @string);
	}

	internal static unsafe void ifz(CUtterance* a, sbyte* @string)
	{
		ppe((ATL.bg*)((nint)a + 16), @string);
	}

	internal static unsafe void iga(CUtterance* a, sbyte* @string)
	{
		ppe((ATL.bg*)((nint)a + 20), @string);
	}

	internal static unsafe void igb(CUtterance* a, uint n)
	{
		*(int*)((nint)a + 24) = (int)n;
	}

	internal static unsafe void igc(CUtterance* a, sbyte* @string)
	{
		ppe((ATL.bg*)((nint)a + 28), @string);
	}

	internal static unsafe void igd(CUtterance* a, double f)
	{
		*(double*)((nint)a + 336) = f;
	}

	internal static unsafe int ige(CUtterance* a)
	{
		return *(int*)((nint)a + 372);
	}

	/// <summary>
	/// Returns the address of the intonation record embedded at offset 240 in the utterance.
	/// </summary>
	internal static unsafe CIntonation* CUtterance_GetIntonation(CUtterance* a)
	{
		return (CIntonation*)((nint)a + 240);
	}

	internal static unsafe uint igg(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 548));
	}

	internal static unsafe uint igh(CUtterance* a)
	{
		return (uint)(*(int*)((nint)a + 552));
	}

	internal static unsafe CWordsLookedup* CUtterance_GetWordsLookedup(CUtterance* a)
	{
		return (CWordsLookedup*)((nint)a + 116);
	}

	/// <summary>
	/// igj, igk and igl take no input and return the literals 14, 5 and 8. The values do not come
	/// from any record.
	/// </summary>
	internal static int igj()
	{
		return 14;
	}

	internal static int igk()
	{
		return 5;
	}

	internal static int igl()
	{
		return 8;
	}

	internal static unsafe void* CUtterance_DeletingDestructor(CUtterance* a, uint b)
	{
		prn(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe bool IsLongUtterance(uint nNumPhonemes, CPhonemeSet* pPhonemeSet)
	{
		// The threshold defaults to 6 phonemes, and the int at offset 4 of the phoneme set can
		// lower it.
		uint threshold = 6u;
		if (pPhonemeSet != null)
		{
			// Value 7 sets the threshold to 3 and value 10 sets it to 1, while any other value, or
			// a null phoneme set, keeps 6. For example, 4 phonemes count as long with value 7 but
			// not with a null set, and 0 phonemes never count as long because the smallest
			// threshold is 1.
			switch (*(int*)((nint)pPhonemeSet + 4))
			{
			case 7:
				threshold = 3u;
				break;
			case 10:
				threshold = 1u;
				break;
			}
		}
		return nNumPhonemes >= threshold;
	}

	internal static unsafe CWaveFrameDef* CUttPhonemeLabeling_GetWaveFrameDef(CUttPhonemeLabeling* a)
	{
		// The wave-frame definition is embedded at offset 20 and is written only through pso, as
		// in CUttPhonemeLabeling_SetWaveFrameDef and CUttPhonemeLabeling_Assign.
		return (CWaveFrameDef*)((nint)a + 20);
	}

	internal static unsafe uint igt(CUttPhonemeLabeling* a)
	{
		return (uint)(*(int*)((nint)a + 40));
	}

	internal static unsafe uint igu(CUttPhonemeLabeling* a)
	{
		return (uint)(*(int*)((nint)a + 44));
	}

	internal static unsafe uint igv(CUttPhonemeLabeling* a)
	{
		return (uint)(*(int*)((nint)a + 48));
	}

	internal static unsafe void CUttPhonemeLabeling_SetComment(CUttPhonemeLabeling* a, sbyte* szComment)
	{
		ppe((ATL.bg*)((nint)a + 12), szComment);
	}

	internal static unsafe void CUttPhonemeLabeling_SetSentence(CUttPhonemeLabeling* a, sbyte* szSentence)
	{
		ppe((ATL.bg*)((nint)a + 16), szSentence);
	}

	internal static unsafe void CUttPhonemeLabeling_SetWaveFrameDef(CUttPhonemeLabeling* a, CWaveFrameDef* Def)
	{
		pso((CWaveFrameDef*)((nint)a + 20), Def);
	}

	/// <summary>
	/// igz, iha and ihb write the uints at offsets 40, 44 and 48, which igt, igu and igv read back.
	/// </summary>
	internal static unsafe void igz(CUttPhonemeLabeling* a, uint nVersion)
	{
		*(int*)((nint)a + 40) = (int)nVersion;
	}

	internal static unsafe void iha(CUttPhonemeLabeling* a, uint nVersion)
	{
		*(int*)((nint)a + 44) = (int)nVersion;
	}

	internal static unsafe void ihb(CUttPhonemeLabeling* a, uint nVersion)
	{
		*(int*)((nint)a + 48) = (int)nVersion;
	}

	/// <summary>
	/// The string members at offsets 4, 12 and 16 are copied with ppe, the wave-frame definition at
	/// 20 with pso, and the ints at 8, 40, 44 and 48 directly. The first four bytes of a are not
	/// touched.
	/// </summary>
	internal static unsafe CUttPhonemeLabeling* CUttPhonemeLabeling_Assign(CUttPhonemeLabeling* a, CUttPhonemeLabeling* b)
	{
		ppe((ATL.bg*)((nint)a + 4), (ATL.bg*)((nint)b + 4));
		*(int*)((nint)a + 8) = *(int*)((nint)b + 8);
		ppe((ATL.bg*)((nint)a + 12), (ATL.bg*)((nint)b + 12));
		ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
		pso((CWaveFrameDef*)((nint)a + 20), (CWaveFrameDef*)((nint)b + 20));
		*(int*)((nint)a + 40) = *(int*)((nint)b + 40);
		*(int*)((nint)a + 44) = *(int*)((nint)b + 44);
		*(int*)((nint)a + 48) = *(int*)((nint)b + 48);
		return a;
	}

	internal static unsafe void* CUttPhonemeLabeling_DeletingDestructor(CUttPhonemeLabeling* a, uint b)
	{
		prm(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe CGraderBase* CGraderBase_Assign(CGraderBase* a, CGraderBase* b)
	{
		return a;
	}

	internal static unsafe int ihm(CMapMatrix* a)
	{
		// Reads the int at offset 12 of the matrix record.
		return *(int*)((nint)a + 12);
	}

	internal static unsafe void ihp(CFormantGrader* a)
	{
	}

	internal static unsafe CCorrelationGrader* CCorrelationGrader_Assign(CCorrelationGrader* a, CCorrelationGrader* b)
	{
		return a;
	}

	internal static unsafe void* CCorrelationGrader_DeletingDestructor(CCorrelationGrader* a, uint b)
	{
		prl(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe CPhStateDurationGrader* CPhStateDurationGrader_Assign(CPhStateDurationGrader* a, CPhStateDurationGrader* b)
	{
		return a;
	}

	internal static unsafe void* CPhStateDurationGrader_DeletingDestructor(CPhStateDurationGrader* a, uint b)
	{
		prk(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe CLogProbRatioGrader* CLogProbRatioGrader_Assign(CLogProbRatioGrader* a, CLogProbRatioGrader* b)
	{
		return a;
	}

	internal static unsafe void* CLogProbRatioGrader_DeletingDestructor(CLogProbRatioGrader* a, uint b)
	{
		prj(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	/// <summary>
	/// Copies the four ints at offsets 4 through 16 and leaves the first four bytes of a as they
	/// were. CPlosiveConsonantPenaltyTable_Assign follows the same pattern.
	/// </summary>
	internal static unsafe ff* ff_Assign(ff* a, ff* b)
	{
		*(int*)((nint)a + 4) = *(int*)((nint)b + 4);
		*(int*)((nint)a + 8) = *(int*)((nint)b + 8);
		*(int*)((nint)a + 12) = *(int*)((nint)b + 12);
		*(int*)((nint)a + 16) = *(int*)((nint)b + 16);
		return a;
	}

	internal static unsafe CPlosiveConsonantPenaltyTable* CPlosiveConsonantPenaltyTable_Assign(CPlosiveConsonantPenaltyTable* a, CPlosiveConsonantPenaltyTable* b)
	{
		*(int*)((nint)a + 4) = *(int*)((nint)b + 4);
		*(int*)((nint)a + 8) = *(int*)((nint)b + 8);
		*(int*)((nint)a + 12) = *(int*)((nint)b + 12);
		*(int*)((nint)a + 16) = *(int*)((nint)b + 16);
		return a;
	}

	internal static unsafe CFormantGrader* CPronunciationGrader_GetFormantGrader(CPronunciationGrader* a)
	{
		// The formant grader is embedded at offset 304, so the address returned lies inside the
		// pronunciation grader.
		return (CFormantGrader*)((nint)a + 304);
	}

	internal static unsafe int iin(CPronunciationGrader* a)
	{
		// The ints read here sit at consecutive offsets: iir at 2052, then iin, iio, iip and iiq
		// at 2056 through 2068.
		return *(int*)((nint)a + 2056);
	}

	internal static unsafe int iio(CPronunciationGrader* a)
	{
		return *(int*)((nint)a + 2060);
	}

	internal static unsafe int iip(CPronunciationGrader* a)
	{
		return *(int*)((nint)a + 2064);
	}

	internal static unsafe int iiq(CPronunciationGrader* a)
	{
		return *(int*)((nint)a + 2068);
	}

	internal static unsafe int iir(CPronunciationGrader* a)
	{
		return *(int*)((nint)a + 2052);
	}

	internal static unsafe void* CPronunciationGrader_DeletingDestructor(CPronunciationGrader* a, uint b)
	{
		prg(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe std.fg* fg_CopyConstruct(std.fg* a, std.fg* b)
	{
		// fg_CopyConstruct and fg_Assign forward to ixc and ixe with both pointers cast to std.ef,
		// and return the destination.
		ixc((std.ef*)a, (std.ef*)b);
		return a;
	}

	internal static unsafe std.fg* fg_Assign(std.fg* a, std.fg* b)
	{
		ixe((std.ef*)a, (std.ef*)b);
		return a;
	}

	internal static unsafe uint iiz(CTimingGrader* a)
	{
		return (uint)(*(int*)((nint)a + 8));
	}

	internal static unsafe double ija(CTimingGrader* a)
	{
		return *(double*)((nint)a + 16);
	}

	internal static unsafe double ijb(CTimingGrader* a)
	{
		return *(double*)((nint)a + 24);
	}

	internal static unsafe CTimingGrader.PauseType_t ijc(CTimingGrader* a, uint w)
	{
		// The first pause table is 100 ints at offsets 36 to 435, so w = 5 reads offset 56. w is
		// not checked, so w = 100 reaches offset 436, the first entry of the second table that ijd
		// reads.
		return (CTimingGrader.PauseType_t)(*(int*)((int)(w * 4u) + (nint)a + 36));
	}

	internal static unsafe CTimingGrader.PauseType_t ijd(CTimingGrader* a, uint w)
	{
		return (CTimingGrader.PauseType_t)(*(int*)((int)(w * 4u) + (nint)a + 436));
	}

	internal static unsafe uint ije(CTimingGrader* a)
	{
		return (uint)(*(int*)((nint)a + 836));
	}

	internal static unsafe CTimingGrader.CSyllableRhythmData* CTimingGrader_GetSyllableRhythmData(CTimingGrader* a, int i)
	{
		// Syllable records are 24 bytes apart, starting from the address stored at offset 840, so
		// i = 2 gives base + 48. i is not checked against the uint at 836 or any other field.
		return (CTimingGrader.CSyllableRhythmData*)(i * 24 + *(int*)((nint)a + 840));
	}

	internal static unsafe int ijg(CTimingGrader* a)
	{
		return *(int*)((nint)a + 32);
	}

	/// <summary>
	/// The scalars at offsets 8, 16, 24 and 32 are copied first, and bytes 0 to 7 of a are not
	/// touched.
	/// </summary>
	internal static unsafe CTimingGrader* CTimingGrader_Assign(CTimingGrader* a, CTimingGrader* b)
	{
		*(int*)((nint)a + 8) = *(int*)((nint)b + 8);
		*(double*)((nint)a + 16) = *(double*)((nint)b + 16);
		*(double*)((nint)a + 24) = *(double*)((nint)b + 24);
		*(int*)((nint)a + 32) = *(int*)((nint)b + 32);
		int* src = (int*)((nint)b + 36);
		int* dest = (int*)((nint)a + 36);
		// Copies 100 ints, or 400 bytes, so the first table ends exactly where the second table
		// begins at offset 436.
		for (uint i = 0; i < 100; i++)
		{
			*dest = *src;
			dest++;
			src++;
		}
		src = (int*)((nint)b + 436);
		dest = (int*)((nint)a + 436);
		// The second table likewise runs 400 bytes, from offset 436 to 835, just before the uint
		// at 836.
		for (uint i = 0; i < 100; i++)
		{
			*dest = *src;
			dest++;
			src++;
		}
		*(int*)((nint)a + 836) = *(int*)((nint)b + 836);
		*(int*)((nint)a + 840) = *(int*)((nint)b + 840);
		// The word at 840 is copied as an address, so a and b point to the same syllable array
		// afterwards.
		return a;
	}

	internal static unsafe void* CTimingGrader_DeletingDestructor(CTimingGrader* a, uint b)
	{
		prf(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}

	internal static unsafe CIntensityGrader* CIntensityGrader_Assign(CIntensityGrader* a, CIntensityGrader* b)
	{
		return a;
	}

	internal static unsafe void* CIntensityGrader_DeletingDestructor(CIntensityGrader* a, uint b)
	{
		pre(a);
		if ((b & 1u) != 0u)
		{
			delete(a);
		}
		return a;
	}
}
