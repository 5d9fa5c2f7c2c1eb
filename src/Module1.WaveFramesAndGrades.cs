internal partial class Module1
{
    /// <summary>
    /// Stores the root-mean-square value in the double at offset 64. GetRMS reads this slot and
    /// Assign copies it. Nothing is validated, so NaN or negative values are kept as given.
    /// </summary>
    internal unsafe static void CWaveFrame_SetRMS( CWaveFrame * pThis, double fF3 )
    {
       *(double*)( (byte*)pThis + 64 ) = fF3;
    }

    /// <summary>
    /// Writes the end-point flag as a one-byte bool at offset 72. IsEndPointFrame reads that byte
    /// back and treats any nonzero value as true.
    /// </summary>
    internal unsafe static void CWaveFrame_SetEndPoint( CWaveFrame * pThis, bool value )
    {
       *(bool*)( (byte*)pThis + 72 ) = value;
    }

    /// <summary>
    /// Stores the timestamp unchanged in the double at offset 32, the slot GetTimeStamp reads. No
    /// unit conversion takes place.
    /// </summary>
    internal unsafe static void CWaveFrame_SetTimeStamp( CWaveFrame * pThis, double v )
    {
       *(double*)( (byte*)pThis + 32 ) = v;
    }

    /// <summary>
    /// Stores the uint's bits as an int at offset 80. In an unchecked context a value above
    /// int.MaxValue, say 3000000000, is written as a negative int, and GetPitch casts it back to
    /// 3000000000, so the round trip keeps the value. This slot is separate from the raw pitch at
    /// offset 28.
    /// </summary>
    internal unsafe static void CWaveFrame_SetPitch( CWaveFrame * pThis, uint nPitch )
    {
       *(int*)( (byte*)pThis + 80 ) = (int)nPitch;
    }

    internal unsafe static CWaveFrame.EnergyContourType CWaveFrame_GetEnergyContourType( CWaveFrame * pThis )
    {
       // A C# enum cast doesn't check its value, so any int stored at offset 76 comes back as-is,
       // including one that no enum member names.
       return ( CWaveFrame.EnergyContourType )( *(int*)( (byte*)pThis + 76 ) );
    }

    /// <summary>
    /// Writes the enum's underlying int to offset 76, which GetEnergyContourType reads back.
    /// </summary>
    internal unsafe static void CWaveFrame_SetEnergyContourType( CWaveFrame * pThis, CWaveFrame.EnergyContourType t )
    {
       *(int*)( (byte*)pThis + 76 ) = (int)t;
    }

    internal unsafe static float CWaveFrame_GetZeroCrossingNum( CWaveFrame * pThis )
    {
       // The zero-crossing number is held as a float, not an integer, so a fractional value is
       // returned as stored.
       return *(float*)( (byte*)pThis + 8 );
    }

    internal unsafe static float CWaveFrame_GetNumberOfPositiveSamples( CWaveFrame * pThis )
    {
       // Float slot at offset 12, copied by Assign together with the other floats at offsets 8 and
       // 16.
       return *(float*)( (byte*)pThis + 12 );
    }

    internal unsafe static float CWaveFrame_GetAverageEnergy( CWaveFrame * pThis )
    {
       // Average energy is the float at offset 16, the last of the three float fields before the
       // ints start at offset 20.
       return *(float*)( (byte*)pThis + 16 );
    }

    internal unsafe static uint CWaveFrame_GetFrameNum( CWaveFrame * pThis )
    {
       // Reinterprets the int at offset 20 as uint, so a stored -1 would come back as 4294967295.
       return (uint)*(int*)( (byte*)pThis + 20 );
    }

    internal unsafe static uint CWaveFrame_GetPowerLevel( CWaveFrame * pThis )
    {
       // Power level uses the same int-to-uint reinterpretation, on the slot at offset 24.
       return (uint)*(int*)( (byte*)pThis + 24 );
    }

    internal unsafe static uint CWaveFrame_GetRawPitch( CWaveFrame * pThis )
    {
       // The raw pitch at offset 28 is a different slot from the pitch at offset 80, so SetPitch
       // leaves this value unchanged.
       return (uint)*(int*)( (byte*)pThis + 28 );
    }

    internal unsafe static float* CWaveFrame_GetFormantFrame( CWaveFrame * pThis )
    {
       // Returns the pointer stored at offset 40, not a copy of the formant data, so writes
       // through it change whatever buffer the frame points to. A stored null comes back as null.
       return *(float**)( (byte*)pThis + 40 );
    }

    internal unsafe static double CWaveFrame_GetDLogE( CWaveFrame * pThis )
    {
       // DLogE is the double at offset 48. The energy DLogE sits separately at offset 56.
       return *(double*)( (byte*)pThis + 48 );
    }

    internal unsafe static double CWaveFrame_GetEnergyDLogE( CWaveFrame * pThis )
    {
       // Double at offset 56, next to the DLogE value at 48 and before the RMS value at 64.
       return *(double*)( (byte*)pThis + 56 );
    }

    internal unsafe static double CWaveFrame_GetRMS( CWaveFrame * pThis )
    {
       // Reads the slot that SetRMS writes.
       return *(double*)( (byte*)pThis + 64 );
    }

    internal unsafe static bool CWaveFrame_IsEndPointFrame( CWaveFrame * pThis )
    {
       // Reads the raw byte rather than a bool, so any nonzero byte, such as 2, counts as an end
       // point.
       return *(byte*)( (byte*)pThis + 72 ) != 0;
    }

    internal unsafe static double CWaveFrame_GetTimeStamp( CWaveFrame * pThis )
    {
       // Reads the double that SetTimeStamp writes at offset 32.
       return *(double*)( (byte*)pThis + 32 );
    }

    internal unsafe static uint CWaveFrame_GetPitch( CWaveFrame * pThis )
    {
       // Casts the stored int back to uint, undoing the reinterpretation in SetPitch.
       return (uint)*(int*)( (byte*)pThis + 80 );
    }

    /// <summary>
    /// Copies every field of other into pThis, one slot at a time, from offset 8 through offset 80.
    /// Each copy uses the same width as the matching getter: floats at 8 to 16, ints at 20 to 28,
    /// 40, 76 and 80, doubles at 32 and 48 to 64, and one byte at 72. Bytes 0 to 7 and the padding
    /// bytes 73 to 75 keep whatever pThis held before.
    /// </summary>
    internal unsafe static CWaveFrame * CWaveFrame_Assign( CWaveFrame * pThis, CWaveFrame * other )
    {
       *(float*)( (byte*)pThis + 8 ) = *(float*)( (byte*)other + 8 );
       *(float*)( (byte*)pThis + 12 ) = *(float*)( (byte*)other + 12 );
       *(float*)( (byte*)pThis + 16 ) = *(float*)( (byte*)other + 16 );
       *(int*)( (byte*)pThis + 20 ) = *(int*)( (byte*)other + 20 );
       *(int*)( (byte*)pThis + 24 ) = *(int*)( (byte*)other + 24 );
       *(int*)( (byte*)pThis + 28 ) = *(int*)( (byte*)other + 28 );
       *(double*)( (byte*)pThis + 32 ) = *(double*)( (byte*)other + 32 );
       *(int*)( (byte*)pThis + 40 ) = *(int*)( (byte*)other + 40 );
       *(double*)( (byte*)pThis + 48 ) = *(double*)( (byte*)other + 48 );
       *(double*)( (byte*)pThis + 56 ) = *(double*)( (byte*)other + 56 );
       *(double*)( (byte*)pThis + 64 ) = *(double*)( (byte*)other + 64 );
       *(byte*)( (byte*)pThis + 72 ) = *(byte*)( (byte*)other + 72 );
       *(int*)( (byte*)pThis + 76 ) = *(int*)( (byte*)other + 76 );
       *(int*)( (byte*)pThis + 80 ) = *(int*)( (byte*)other + 80 );
       // Returns pThis so that assignments can be chained.
       return pThis;
    }

    /// <summary>
    /// Runs psm on the frame, then frees its memory only when bit 0 of flags is set. For example,
    /// flags 1 or 3 free it, while flags 0 or 2 only run psm and leave the storage with the caller.
    /// </summary>
    internal unsafe static void * CWaveFrame_DeletingDestructor( CWaveFrame * pThis, uint flags )
    {
       // psm runs before delete, so it still works on memory that the object owns.
       psm( pThis );
       if ( ( uint )( flags & 1u ) != 0u )
          delete( ( void* )pThis );
       // The pointer is returned even when it was just freed, so a caller that set bit 0 must not
       // dereference the result.
       return ( void* )pThis;
    }

    internal unsafe static ATL.bg * CPhonemeLabeling_GetPhonemePath( CPhonemeLabeling * pThis )
    {
       // Returns the address of the bg embedded at offset 4, not a copy, so changes made through
       // it land in the labeling object.
       return ( ATL.bg* )( (byte*)pThis + 4 );
    }

    internal unsafe static ATL.bg * CPhonemeLabeling_GetPhonemeSet( CPhonemeLabeling * pThis )
    {
       // Address of the embedded bg at offset 12. As with the other bg accessors, writes through
       // it change the labeling object itself.
       return ( ATL.bg* )( (byte*)pThis + 12 );
    }

    internal unsafe static ATL.bg * CPhonemeLabeling_GetLabeling( CPhonemeLabeling * pThis )
    {
       // Address of the embedded bg at offset 16, the last of the three bg accessors on this type.
       return ( ATL.bg* )( (byte*)pThis + 16 );
    }

    internal unsafe static uint* CPhonemeLabeling_GetPronunciationErrorLevel( CPhonemeLabeling * pThis )
    {
       // Unlike the bg accessors, this one dereferences offset 8 and returns the pointer stored
       // there, not the address of the field.
       return *(uint**)( (byte*)pThis + 8 );
    }

    internal unsafe static uint* CPhonemeLabeling_GetPronunciationErrorLevelConst( CPhonemeLabeling * pThis )
    {
       // Reads the same offset-8 slot as the non-const accessor, so both return the same pointer.
       return *(uint**)( (byte*)pThis + 8 );
    }

    /// <summary>
    /// Uses the same deletion pattern as CWaveFrame_DeletingDestructor: psk runs first, and the
    /// memory is freed only when bit 0 of flags is set.
    /// </summary>
    internal unsafe static void * CPhonemeLabeling_DeletingDestructor( CPhonemeLabeling * pThis, uint flags )
    {
       psk( pThis );
       if ( ( uint )( flags & 1u ) != 0u )
          delete( ( void* )pThis );
       return ( void* )pThis;
    }

    /// <summary>
    /// Copies the four ints at offsets 8 to 20 and the five doubles at offsets 24 to 56. Bytes 0 to
    /// 7 of pThis are not touched.
    /// </summary>
    internal unsafe static CPhonemeLevel * CPhonemeLevel_Assign( CPhonemeLevel * pThis, CPhonemeLevel * other )
    {
       *(int*)( (byte*)pThis + 8 ) = *(int*)( (byte*)other + 8 );
       *(int*)( (byte*)pThis + 12 ) = *(int*)( (byte*)other + 12 );
       *(int*)( (byte*)pThis + 16 ) = *(int*)( (byte*)other + 16 );
       *(int*)( (byte*)pThis + 20 ) = *(int*)( (byte*)other + 20 );
       *(double*)( (byte*)pThis + 24 ) = *(double*)( (byte*)other + 24 );
       *(double*)( (byte*)pThis + 32 ) = *(double*)( (byte*)other + 32 );
       *(double*)( (byte*)pThis + 40 ) = *(double*)( (byte*)other + 40 );
       *(double*)( (byte*)pThis + 48 ) = *(double*)( (byte*)other + 48 );
       *(double*)( (byte*)pThis + 56 ) = *(double*)( (byte*)other + 56 );
       return pThis;
    }

    /// <summary>
    /// Runs psj, then frees the memory only for odd flags. The pointer is returned in both cases.
    /// </summary>
    internal unsafe static void * CPhonemeLevel_DeletingDestructor( CPhonemeLevel * pThis, uint flags )
    {
       psj( pThis );
       if ( ( uint )( flags & 1u ) != 0u )
          delete( ( void* )pThis );
       return ( void* )pThis;
    }

    /// <summary>
    /// Copies the nine ints from offset 4 through offset 36. The first four bytes of pThis stay as
    /// they were.
    /// </summary>
    internal unsafe static CWordLevel * CWordLevel_Assign( CWordLevel * pThis, CWordLevel * other )
    {
       *(int*)( (byte*)pThis + 4 ) = *(int*)( (byte*)other + 4 );
       *(int*)( (byte*)pThis + 8 ) = *(int*)( (byte*)other + 8 );
       *(int*)( (byte*)pThis + 12 ) = *(int*)( (byte*)other + 12 );
       *(int*)( (byte*)pThis + 16 ) = *(int*)( (byte*)other + 16 );
       *(int*)( (byte*)pThis + 20 ) = *(int*)( (byte*)other + 20 );
       *(int*)( (byte*)pThis + 24 ) = *(int*)( (byte*)other + 24 );
       *(int*)( (byte*)pThis + 28 ) = *(int*)( (byte*)other + 28 );
       *(int*)( (byte*)pThis + 32 ) = *(int*)( (byte*)other + 32 );
       *(int*)( (byte*)pThis + 36 ) = *(int*)( (byte*)other + 36 );
       return pThis;
    }

    /// <summary>
    /// Runs psi, then frees the memory when bit 0 of flags is set, like the other deleting
    /// destructors in this file.
    /// </summary>
    internal unsafe static void * CWordLevel_DeletingDestructor( CWordLevel * pThis, uint flags )
    {
       psi( pThis );
       if ( ( uint )( flags & 1u ) != 0u )
          delete( ( void* )pThis );
       return ( void* )pThis;
    }

    internal unsafe static int CPronunciationCommentArg_GetOriginalPhoneme( CPronunciationCommentArg * pThis )
    {
       // The original phoneme is the int at offset 4, just before the two actual-phoneme slots.
       return *(int*)( (byte*)pThis + 4 );
    }

    /// <summary>
    /// Reads one of two actual-phoneme slots, at offsets 8 and 12, chosen by i. For i = 1 the
    /// address is pThis + 8 + 1 * 4 = pThis + 12. Any i of 2 or more returns -1 and reads no
    /// memory.
    /// </summary>
    internal unsafe static int CPronunciationCommentArg_GetActualPhoneme( CPronunciationCommentArg * pThis, uint i )
    {
       // Because i is unsigned, a negative int cast to uint becomes a huge value, fails this test
       // and also yields -1.
       if ( i < 2u )
          return *(int*)( ( i * 4u ) + (byte*)pThis + 8 );
       return -1;
    }

    internal unsafe static ATL.bg * CPronunciationCommentArg_GetCommentArg( CPronunciationCommentArg * pThis )
    {
       // Returns the address of the comment-argument bg at offset 16. SetCommentArg and Assign
       // write this slot through ppe.
       return ( ATL.bg* )( (byte*)pThis + 16 );
    }

    /// <summary>
    /// Overwrites the original phoneme at offset 4, the slot that GetOriginalPhoneme reads.
    /// </summary>
    internal unsafe static void CPronunciationCommentArg_SetOriginalPhoneme( CPronunciationCommentArg * pThis, int i )
    {
       *(int*)( (byte*)pThis + 4 ) = i;
    }

    /// <summary>
    /// Mirrors GetActualPhoneme: i of 0 or 1 writes offset 8 or 12, and any other i drops the value
    /// without any signal to the caller.
    /// </summary>
    internal unsafe static void CPronunciationCommentArg_SetActualPhoneme( CPronunciationCommentArg * pThis, uint i, int v )
    {
       if ( i < 2u )
          *(int*)( ( i * 4u ) + (byte*)pThis + 8 ) = v;
    }

    internal unsafe static void CPronunciationCommentArg_SetCommentArg( CPronunciationCommentArg * pThis, sbyte * s )
    {
       // Passes the C string together with the bg at offset 16 to ppe. The same name is called
       // with a bg source in Assign, so the two calls reach different overloads.
       ppe( ( ATL.bg* )( (byte*)pThis + 16 ), s );
    }

    /// <summary>
    /// Copies the original phoneme, both actual-phoneme slots and, through ppe, the
    /// comment-argument string at offset 16.
    /// </summary>
    internal unsafe static CPronunciationCommentArg * CPronunciationCommentArg_Assign( CPronunciationCommentArg * pThis, CPronunciationCommentArg * other )
    {
       *(int*)( (byte*)pThis + 4 ) = *(int*)( (byte*)other + 4 );
       *(int*)( (byte*)pThis + 8 ) = *(int*)( (byte*)other + 8 );
       *(int*)( (byte*)pThis + 12 ) = *(int*)( (byte*)other + 12 );
       ppe( ( ATL.bg* )( (byte*)pThis + 16 ), ( ATL.bg* )( (byte*)other + 16 ) );
       return pThis;
    }

    internal unsafe static void CPerSyllablePitchDetails_Clear( CPerSyllablePitchDetails * pThis )
    {
    }

    internal unsafe static void CPerSyllableIntensityDetails_Clear( CPerSyllableIntensityDetails * pThis )
    {
    }

    /// <summary>
    /// Constructs the pitch details at the start of the block with psh, then the intensity details
    /// 88 bytes in with psg. Per-syllable entries lie 112 bytes apart in the CWordGrade array,
    /// which leaves the intensity part 24 bytes.
    /// </summary>
    internal unsafe static CPerSyllableScoreDetails * CPerSyllableScoreDetails_Construct( CPerSyllableScoreDetails * pThis )
    {
       psh( ( CPerSyllablePitchDetails* )pThis );
       psg( ( CPerSyllableIntensityDetails* )( (byte*)pThis + 88 ) );
       return pThis;
    }

    internal unsafe static void CPerSyllableScoreDetails_Clear( CPerSyllableScoreDetails * pThis )
    {
    }

    internal unsafe static CWordGrade.PitchContourInfo * PitchContourInfo_Construct( CWordGrade.PitchContourInfo * pThis )
    {
       // Hands construction to psf and returns pThis so that the call can be used in an
       // expression.
       psf( pThis );
       return pThis;
    }

    internal unsafe static void PitchContourInfo_Clear( CWordGrade.PitchContourInfo * pThis )
    {
    }

    internal unsafe static CWordGrade.PitchContourInfo * PitchContourInfo_CopyConstruct( CWordGrade.PitchContourInfo * pThis, CWordGrade.PitchContourInfo * other )
    {
       // Copy construction passes both the target and the source to pse. Entries of this type lie
       // 48 bytes apart in the CWordGrade contour arrays.
       pse( pThis, other );
       return pThis;
    }

    /// <summary>
    /// Reports true when the int at offset 28 is nonzero. For example, 0 gives false, while 5 or -1
    /// give true.
    /// </summary>
    internal unsafe static bool CWordGrade_TestError( CWordGrade * pThis )
    {
       int b;
       if ( *(int*)( (byte*)pThis + 28 ) == 0 )
          b = 0;
       else
          b = 1;
       return ( byte )b != 0;
    }

    internal unsafe static int CWordGrade_GetTot( CWordGrade * pThis )
    {
       // The total grade is the int at offset 68, which CWordGrade_SetTot writes.
       return *(int*)( (byte*)pThis + 68 );
    }

    internal unsafe static int CWordGrade_GetSubTot( CWordGrade * pThis )
    {
       // The sub-total is at offset 76. Offset 72, between this and the total, isn't used by any
       // of these accessors.
       return *(int*)( (byte*)pThis + 76 );
    }

    internal unsafe static int CWordGrade_GetSubSubTot( CWordGrade * pThis )
    {
       // The sub-sub-total at offset 80 follows straight after the sub-total.
       return *(int*)( (byte*)pThis + 80 );
    }

    internal unsafe static CPronunciationCommentArg * CWordGrade_GetPronunciationErrorDetails( CWordGrade * pThis, uint i )
    {
       // Indexes an array whose base pointer is stored at offset 92, with 20-byte elements: for i
       // = 3 the result is base + 60. There is no bounds check, so the caller must keep i inside
       // the array.
       return ( CPronunciationCommentArg* )( ( i * 20u ) + *(byte**)( (byte*)pThis + 92 ) );
    }

    internal unsafe static CWordGrade.PitchContourInfo * CWordGrade_GetF0Contour( CWordGrade * pThis, uint i )
    {
       // Indexes the contour array whose pointer is at offset 100, with 48-byte elements; i = 2
       // gives base + 96. There is no bounds check.
       return ( CWordGrade.PitchContourInfo* )( ( i * 48u ) + *(byte**)( (byte*)pThis + 100 ) );
    }

    internal unsafe static CWordGrade.PitchContourInfo * CWordGrade_GetRefF0Contour( CWordGrade * pThis, uint i )
    {
       // The reference contour array has its own pointer at offset 104 and the same 48-byte
       // stride, so index i picks matching entries in both arrays.
       return ( CWordGrade.PitchContourInfo* )( ( i * 48u ) + *(byte**)( (byte*)pThis + 104 ) );
    }

    internal unsafe static int CWordGrade_GetNF0Contour( CWordGrade * pThis )
    {
       // Returns the contour count at offset 108. Nothing here ties it to the real length of
       // either contour array.
       return *(int*)( (byte*)pThis + 108 );
    }

    /// <summary>
    /// Changes only the count. Neither array at offset 100 or 104 is resized, so a count above
    /// their real length would send loops that use it past the end.
    /// </summary>
    internal unsafe static void CWordGrade_SetNF0Contour( CWordGrade * pThis, int n )
    {
       *(int*)( (byte*)pThis + 108 ) = n;
    }

    /// <summary>
    /// Overwrites the total grade at offset 68. No range is enforced.
    /// </summary>
    internal unsafe static void CWordGrade_SetTot( CWordGrade * pThis, int g )
    {
       *(int*)( (byte*)pThis + 68 ) = g;
    }

    /// <summary>
    /// Overwrites the sub-total at offset 76.
    /// </summary>
    internal unsafe static void CWordGrade_SetSubTot( CWordGrade * pThis, int g )
    {
       *(int*)( (byte*)pThis + 76 ) = g;
    }

    /// <summary>
    /// Overwrites the sub-sub-total at offset 80.
    /// </summary>
    internal unsafe static void CWordGrade_SetSubSubTot( CWordGrade * pThis, int g )
    {
       *(int*)( (byte*)pThis + 80 ) = g;
    }

    internal unsafe static CPronunciationCommentArg * CWordGrade_GetPronunciationErrorDetailsConst( CWordGrade * pThis, uint i )
    {
       // Uses the same base pointer and 20-byte stride as the non-const accessor, so both return
       // the same address.
       return ( CPronunciationCommentArg* )( ( i * 20u ) + *(byte**)( (byte*)pThis + 92 ) );
    }

    internal unsafe static CPerSyllableScoreDetails * CWordGrade_GetPerSyllableScore( CWordGrade * pThis, uint i )
    {
       // Indexes the per-syllable array, whose pointer is at offset 112. Each element is 112
       // bytes: the pitch part at 0 and the intensity part at 88. For i = 2 the result is base +
       // 224.
       return ( CPerSyllableScoreDetails* )( ( i * 112u ) + *(byte**)( (byte*)pThis + 112 ) );
    }

    internal unsafe static CPerSyllableScoreDetails * CWordGrade_GetPerSyllableScoreConst( CWordGrade * pThis, uint i )
    {
       // Identical to the non-const accessor: same base pointer, same stride, no bounds check.
       return ( CPerSyllableScoreDetails* )( ( i * 112u ) + *(byte**)( (byte*)pThis + 112 ) );
    }

    internal static int CUtteranceGrade_ScoreUnavailableCode()
    {
       // The sentinel -1000 stands for a score that couldn't be computed.
       // CUtteranceGrade_IsScoreUnavailable tests for exactly this value.
       return -1000;
    }

    internal static int CUtteranceGrade_IsScoreUnavailable( int n )
    {
       // Returns an int, not a bool: 1 only for exactly -1000, and 0 for every other value,
       // including -999 and -1001.
       return n == -1000 ? 1 : 0;
    }

    internal unsafe static int CUtteranceGrade_GetTestError( CUtteranceGrade * pThis )
    {
       // Returns the raw int at offset 8. Unlike CWordGrade_TestError, it isn't reduced to true or
       // false.
       return *(int*)( (byte*)pThis + 8 );
    }

    internal unsafe static int CUtteranceGrade_GetPitchScore( CUtteranceGrade * pThis )
    {
       // The four score ints sit side by side at offsets 12, 16, 20 and 24, each with a matching
       // setter.
       return *(int*)( (byte*)pThis + 12 );
    }

    internal unsafe static int CUtteranceGrade_GetTimingScore( CUtteranceGrade * pThis )
    {
       // The timing score is the int at offset 16.
       return *(int*)( (byte*)pThis + 16 );
    }

    internal unsafe static int CUtteranceGrade_GetIntensityScore( CUtteranceGrade * pThis )
    {
       // The intensity score is the int at offset 20.
       return *(int*)( (byte*)pThis + 20 );
    }

    internal unsafe static int CUtteranceGrade_GetPronunciationScore( CUtteranceGrade * pThis )
    {
       // The pronunciation score is the int at offset 24, the last of the four scores.
       return *(int*)( (byte*)pThis + 24 );
    }

    /// <summary>
    /// Stores the value as given. No check is made against the -1000 sentinel or any range.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetTestError( CUtteranceGrade * pThis, int i )
    {
       *(int*)( (byte*)pThis + 8 ) = i;
    }

    /// <summary>
    /// Overwrites the pitch score slot at offset 12.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetPitchScore( CUtteranceGrade * pThis, int i )
    {
       *(int*)( (byte*)pThis + 12 ) = i;
    }

    /// <summary>
    /// Overwrites the timing score slot at offset 16.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetTimingScore( CUtteranceGrade * pThis, int i )
    {
       *(int*)( (byte*)pThis + 16 ) = i;
    }

    /// <summary>
    /// Overwrites the intensity score slot at offset 20.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetIntensityScore( CUtteranceGrade * pThis, int i )
    {
       *(int*)( (byte*)pThis + 20 ) = i;
    }

    /// <summary>
    /// Overwrites the pronunciation score slot at offset 24.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetPronunciationScore( CUtteranceGrade * pThis, int i )
    {
       *(int*)( (byte*)pThis + 24 ) = i;
    }

    internal unsafe static int CUtteranceGrade_GetTotalWords( CUtteranceGrade * pThis )
    {
       // The word total at offset 28 is the last field before the pitch details, which are
       // embedded at offset 32.
       return *(int*)( (byte*)pThis + 28 );
    }

    internal unsafe static double CPitchScoreDetails_GetPitchCorrelation( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // The pitch details hold seven doubles at offsets 0 to 48 and an int at 56. That is 60
       // bytes, which fits in the 64 bytes between offset 32 and the timing details at 96 in
       // CUtteranceGrade.
       return *(double*)pThis;
    }

    internal unsafe static double CPitchScoreDetails_GetPitchDistance( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Pitch distance is the double at offset 8, just after the correlation.
       return *(double*)( (byte*)pThis + 8 );
    }

    internal unsafe static double CPitchScoreDetails_GetPeakMiss( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Peak miss is the double at offset 16.
       return *(double*)( (byte*)pThis + 16 );
    }

    internal unsafe static double CPitchScoreDetails_GetValleyMiss( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Valley miss is the double at offset 24.
       return *(double*)( (byte*)pThis + 24 );
    }

    internal unsafe static double CPitchScoreDetails_GetFlatRatio( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Flat ratio is the double at offset 32.
       return *(double*)( (byte*)pThis + 32 );
    }

    internal unsafe static double CPitchScoreDetails_GetTypeMiss( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Type miss is the double at offset 40.
       return *(double*)( (byte*)pThis + 40 );
    }

    internal unsafe static double CPitchScoreDetails_GetPercentLow( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Percent low is the double at offset 48, the last of the double fields.
       return *(double*)( (byte*)pThis + 48 );
    }

    internal unsafe static int CPitchScoreDetails_GetEndingPitch( CUtteranceGrade.CPitchScoreDetails * pThis )
    {
       // Unlike the other pitch fields, the ending pitch is an int, at offset 56.
       return *(int*)( (byte*)pThis + 56 );
    }

    /// <summary>
    /// Writes the first eight bytes of the details block directly, with no offset added.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetPitchCorrelation( CUtteranceGrade.CPitchScoreDetails * pThis, double fCorrelation )
    {
       *(double*)pThis = fCorrelation;
    }

    /// <summary>
    /// Overwrites the double at offset 8 that GetPitchDistance reads.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetPitchDistance( CUtteranceGrade.CPitchScoreDetails * pThis, double fDistance )
    {
       *(double*)( (byte*)pThis + 8 ) = fDistance;
    }

    /// <summary>
    /// Overwrites the double at offset 16.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetPeakMiss( CUtteranceGrade.CPitchScoreDetails * pThis, double fPeakMiss )
    {
       *(double*)( (byte*)pThis + 16 ) = fPeakMiss;
    }

    /// <summary>
    /// Overwrites the double at offset 24.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetValleyMiss( CUtteranceGrade.CPitchScoreDetails * pThis, double fValleyMiss )
    {
       *(double*)( (byte*)pThis + 24 ) = fValleyMiss;
    }

    /// <summary>
    /// Overwrites the double at offset 32.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetFlatRatio( CUtteranceGrade.CPitchScoreDetails * pThis, double fFlatRatio )
    {
       *(double*)( (byte*)pThis + 32 ) = fFlatRatio;
    }

    /// <summary>
    /// Overwrites the double at offset 40.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetTypeMiss( CUtteranceGrade.CPitchScoreDetails * pThis, double fTypeMiss )
    {
       *(double*)( (byte*)pThis + 40 ) = fTypeMiss;
    }

    /// <summary>
    /// Overwrites the double at offset 48.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetPercentLow( CUtteranceGrade.CPitchScoreDetails * pThis, double fPercentLow )
    {
       *(double*)( (byte*)pThis + 48 ) = fPercentLow;
    }

    /// <summary>
    /// Stores the int at offset 56, the only non-double field of the block.
    /// </summary>
    internal unsafe static void CPitchScoreDetails_SetEndingPitch( CUtteranceGrade.CPitchScoreDetails * pThis, int nEndingPitch )
    {
       *(int*)( (byte*)pThis + 56 ) = nEndingPitch;
    }

    internal unsafe static double CIntensityScoreDetails_GetIntensityCorrelation( CUtteranceGrade.CIntensityScoreDetails * pThis )
    {
       // The intensity details are two doubles at offsets 0 and 8. That is 16 bytes, so inside
       // CUtteranceGrade they end at offset 160, where the foreign-phoneme count begins.
       return *(double*)pThis;
    }

    internal unsafe static double CIntensityScoreDetails_GetIntensityDistance( CUtteranceGrade.CIntensityScoreDetails * pThis )
    {
       // The distance double at offset 8 follows the correlation.
       return *(double*)( (byte*)pThis + 8 );
    }

    /// <summary>
    /// Writes the first double of the block.
    /// </summary>
    internal unsafe static void CIntensityScoreDetails_SetIntensityCorrelation( CUtteranceGrade.CIntensityScoreDetails * pThis, double fCorrelation )
    {
       *(double*)pThis = fCorrelation;
    }

    /// <summary>
    /// Writes the second double, at offset 8.
    /// </summary>
    internal unsafe static void CIntensityScoreDetails_SetIntensityDistance( CUtteranceGrade.CIntensityScoreDetails * pThis, double fDistance )
    {
       *(double*)( (byte*)pThis + 8 ) = fDistance;
    }

    internal unsafe static int CTimingScoreDetails_GetTotalSyllables( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // The timing details hold doubles at offsets 0, 8 and 24 and ints at 16, 20, 32, 36 and 40.
       // That is 44 bytes, which fits between offsets 96 and 144 of CUtteranceGrade.
       return *(int*)( (byte*)pThis + 16 );
    }

    /// <summary>
    /// Overwrites the syllable total at offset 16.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetTotalSyllables( CUtteranceGrade.CTimingScoreDetails * pThis, int n )
    {
       *(int*)( (byte*)pThis + 16 ) = n;
    }

    internal unsafe static int CTimingScoreDetails_GetExtraSyllables( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // The extra-syllable count at offset 20 sits between the syllable total and the double at
       // 24.
       return *(int*)( (byte*)pThis + 20 );
    }

    /// <summary>
    /// Overwrites the int at offset 20.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetExtraSyllables( CUtteranceGrade.CTimingScoreDetails * pThis, int n )
    {
       *(int*)( (byte*)pThis + 20 ) = n;
    }

    internal unsafe static double CTimingScoreDetails_GetTimeToCompareCorr( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // A double at offset 24, stored between two int groups.
       return *(double*)( (byte*)pThis + 24 );
    }

    /// <summary>
    /// Overwrites the double at offset 24.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetTimeToCompareCorr( CUtteranceGrade.CTimingScoreDetails * pThis, double f )
    {
       *(double*)( (byte*)pThis + 24 ) = f;
    }

    internal unsafe static int CTimingScoreDetails_GetEvenIfNoTimingCorrelation( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // Returned as the raw int at offset 32, not as a bool.
       return *(int*)( (byte*)pThis + 32 );
    }

    /// <summary>
    /// Any int is stored, not just 0 or 1.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetEvenIfNoTimingCorrelation( CUtteranceGrade.CTimingScoreDetails * pThis, int n )
    {
       *(int*)( (byte*)pThis + 32 ) = n;
    }

    internal unsafe static uint CTimingScoreDetails_GetExceedingWordCount( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // The exceeding-word count is at offset 40, after the silence count at 36. The offsets run
       // opposite to the order of the accessors, so they can't be inferred from position.
       return (uint)*(int*)( (byte*)pThis + 40 );
    }

    /// <summary>
    /// Stores the uint's bits as an int at offset 40.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetExceedingWordCount( CUtteranceGrade.CTimingScoreDetails * pThis, uint n )
    {
       *(int*)( (byte*)pThis + 40 ) = (int)n;
    }

    internal unsafe static uint CTimingScoreDetails_GetExceedingSilenceCount( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // The silence count at offset 36 is reinterpreted as uint, the same way as the word count.
       return (uint)*(int*)( (byte*)pThis + 36 );
    }

    /// <summary>
    /// Stores the uint's bits at offset 36.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetExceedingSilenceCount( CUtteranceGrade.CTimingScoreDetails * pThis, uint n )
    {
       *(int*)( (byte*)pThis + 36 ) = (int)n;
    }

    internal unsafe static double CTimingScoreDetails_GetTimingCorrelation( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // The correlation is the first double of the timing block, at offset 0.
       return *(double*)pThis;
    }

    internal unsafe static double CTimingScoreDetails_GetTimingDistance( CUtteranceGrade.CTimingScoreDetails * pThis )
    {
       // The distance is the double at offset 8.
       return *(double*)( (byte*)pThis + 8 );
    }

    /// <summary>
    /// Overwrites offset 0.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetTimingCorrelation( CUtteranceGrade.CTimingScoreDetails * pThis, double fCorrelation )
    {
       *(double*)pThis = fCorrelation;
    }

    /// <summary>
    /// Overwrites offset 8.
    /// </summary>
    internal unsafe static void CTimingScoreDetails_SetTimingDistance( CUtteranceGrade.CTimingScoreDetails * pThis, double fDistance )
    {
       *(double*)( (byte*)pThis + 8 ) = fDistance;
    }

    internal unsafe static CUtteranceGrade.CTimingScoreDetails * CUtteranceGrade_GetTimingScoreDetails( CUtteranceGrade * pThis )
    {
       // Returns the address of the timing details embedded at offset 96 of the grade. The pointer
       // aliases the grade's own storage, so setters called through it change the grade in place.
       return ( CUtteranceGrade.CTimingScoreDetails* )( (byte*)pThis + 96 );
    }

    internal unsafe static CUtteranceGrade.CTimingScoreDetails * CUtteranceGrade_GetTimingScoreDetailsConst( CUtteranceGrade * pThis )
    {
       // Same address as the non-const accessor.
       return ( CUtteranceGrade.CTimingScoreDetails* )( (byte*)pThis + 96 );
    }

    internal unsafe static CUtteranceGrade.CPitchScoreDetails * CUtteranceGrade_GetPitchScoreDetails( CUtteranceGrade * pThis )
    {
       // The pitch details are embedded at offset 32, straight after the word total.
       return ( CUtteranceGrade.CPitchScoreDetails* )( (byte*)pThis + 32 );
    }

    internal unsafe static CUtteranceGrade.CPitchScoreDetails * CUtteranceGrade_GetPitchScoreDetailsConst( CUtteranceGrade * pThis )
    {
       // Same address as the non-const accessor.
       return ( CUtteranceGrade.CPitchScoreDetails* )( (byte*)pThis + 32 );
    }

    internal unsafe static CUtteranceGrade.CIntensityScoreDetails * CUtteranceGrade_GetIntensityScoreDetails( CUtteranceGrade * pThis )
    {
       // The intensity details are embedded at offset 144, right after the 44-byte timing block
       // ends at 140 plus padding.
       return ( CUtteranceGrade.CIntensityScoreDetails* )( (byte*)pThis + 144 );
    }

    internal unsafe static CUtteranceGrade.CIntensityScoreDetails * CUtteranceGrade_GetIntensityScoreDetailsConst( CUtteranceGrade * pThis )
    {
       // Same address as the non-const accessor.
       return ( CUtteranceGrade.CIntensityScoreDetails* )( (byte*)pThis + 144 );
    }

    internal unsafe static int CUtteranceGrade_GetNumberOfForeignPhonemes( CUtteranceGrade * pThis )
    {
       // The three counters at offsets 160, 164 and 168 follow the intensity details and each has
       // its own setter.
       return *(int*)( (byte*)pThis + 160 );
    }

    internal unsafe static int CUtteranceGrade_GetNumberOfWrongStressPhonemes( CUtteranceGrade * pThis )
    {
       // The wrong-stress count is at offset 164.
       return *(int*)( (byte*)pThis + 164 );
    }

    internal unsafe static int CUtteranceGrade_GetNumberOfWrongPronunciations( CUtteranceGrade * pThis )
    {
       // The wrong-pronunciation count is at offset 168, the last field these accessors use.
       return *(int*)( (byte*)pThis + 168 );
    }

    /// <summary>
    /// Overwrites offset 160.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetNumberOfForeignPhonemes( CUtteranceGrade * pThis, int s )
    {
       *(int*)( (byte*)pThis + 160 ) = s;
    }

    /// <summary>
    /// Overwrites offset 164.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetNumberOfWrongStressPhonemes( CUtteranceGrade * pThis, int s )
    {
       *(int*)( (byte*)pThis + 164 ) = s;
    }

    /// <summary>
    /// Overwrites offset 168.
    /// </summary>
    internal unsafe static void CUtteranceGrade_SetNumberOfWrongPronunciations( CUtteranceGrade * pThis, int s )
    {
       *(int*)( (byte*)pThis + 168 ) = s;
    }

    internal unsafe static uint CWordAlignment_GetStart( CWordAlignment * pThis )
    {
       // The start isn't read as a plain field. ppm is applied to the data at offset 8, the
       // address that GetWordPath returns, and the result is converted to uint. The end, by
       // contrast, is the int at offset 16.
       return ( uint )ppm( ( ATL.df* )( (byte*)pThis + 8 ) );
    }

    internal unsafe static ATL.bg * CWordAlignment_GetWord( CWordAlignment * pThis )
    {
       // Returns the address of the word bg at offset 4. SetWord writes this slot through ppe.
       return ( ATL.bg* )( (byte*)pThis + 4 );
    }

    internal unsafe static ATL.bg * CWordAlignment_GetWordPath( CWordAlignment * pThis )
    {
       // Returns the address of offset 8, the same storage that GetStart passes to ppm.
       return ( ATL.bg* )( (byte*)pThis + 8 );
    }

    internal unsafe static uint CWordAlignment_GetEnd( CWordAlignment * pThis )
    {
       // The end is the int at offset 16, reinterpreted as uint.
       return (uint)*(int*)( (byte*)pThis + 16 );
    }

    internal unsafe static bool CWordAlignment_GetMispronunciationFlag( CWordAlignment * pThis )
    {
       // Reads the raw byte at offset 24, so any nonzero value counts as set.
       return *(byte*)( (byte*)pThis + 24 ) != 0;
    }

    /// <summary>
    /// Writes one byte at offset 24. The neighbouring flag at offset 25 is not touched.
    /// </summary>
    internal unsafe static void CWordAlignment_SetMispronunciationFlag( CWordAlignment * pThis, bool value )
    {
       *(bool*)( (byte*)pThis + 24 ) = value;
    }

    internal unsafe static bool CWordAlignment_GetPhonemeVtln( CWordAlignment * pThis )
    {
       // The second flag is at offset 25, right after the mispronunciation byte, and is read the
       // same way.
       return *(byte*)( (byte*)pThis + 25 ) != 0;
    }

    /// <summary>
    /// Writes only the byte at offset 25.
    /// </summary>
    internal unsafe static void CWordAlignment_SetPhonemeVtln( CWordAlignment * pThis, bool value )
    {
       *(bool*)( (byte*)pThis + 25 ) = value;
    }

    internal unsafe static int CWordAlignment_GetBeginningPhoneme( CWordAlignment * pThis )
    {
       // The beginning and ending phoneme ints are at offsets 28 and 32, just before the embedded
       // grade at 36.
       return *(int*)( (byte*)pThis + 28 );
    }

    internal unsafe static int CWordAlignment_GetEndingPhoneme( CWordAlignment * pThis )
    {
       // The ending phoneme is the int at offset 32.
       return *(int*)( (byte*)pThis + 32 );
    }

    /// <summary>
    /// Overwrites offset 28.
    /// </summary>
    internal unsafe static void CWordAlignment_SetBeginningPhoneme( CWordAlignment * pThis, int n )
    {
       *(int*)( (byte*)pThis + 28 ) = n;
    }

    /// <summary>
    /// Overwrites offset 32.
    /// </summary>
    internal unsafe static void CWordAlignment_SetEndingPhoneme( CWordAlignment * pThis, int n )
    {
       *(int*)( (byte*)pThis + 32 ) = n;
    }

    internal unsafe static void CWordAlignment_SetWord( CWordAlignment * pThis, sbyte * szWord )
    {
       // Passes the C string and the word bg at offset 4 to ppe.
       ppe( ( ATL.bg* )( (byte*)pThis + 4 ), szWord );
    }

    internal unsafe static CWordGrade * CWordAlignment_GetGrade( CWordAlignment * pThis )
    {
       // Returns the address of the grade embedded at offset 36. The directory bg at 292 and the
       // array pointer at 296 follow it, so the grade occupies offsets 36 up to 292 at most.
       return ( CWordGrade* )( (byte*)pThis + 36 );
    }

    internal unsafe static CWordGrade * CWordAlignment_GetGradeConst( CWordAlignment * pThis )
    {
       // Same address as GetGrade.
       return ( CWordGrade* )( (byte*)pThis + 36 );
    }

    internal unsafe static void CWordAlignment_Update( CWordAlignment * pThis )
    {
       // Takes the end from offset 16 and the start through ppm at offset 8, then passes the
       // embedded grade and both values to prw. Calling it again after changing the span hands prw
       // the new values.
       uint end = (uint)*(int*)( (byte*)pThis + 16 );
       prw( ( CWordGrade* )( (byte*)pThis + 36 ), ( uint )ppm( ( ATL.df* )( (byte*)pThis + 8 ) ), end );
    }

    internal unsafe static bool * CWordAlignment_GetMispronunciationArray( CWordAlignment * pThis )
    {
       // Returns the bool pointer stored at offset 296 itself, not a copy of the array.
       return *(bool**)( (byte*)pThis + 296 );
    }

    internal unsafe static ATL.bg * CWordAlignment_GetParameterDirectoryPath( CWordAlignment * pThis )
    {
       // The bg at offset 292 is embedded; its address is returned.
       return ( ATL.bg* )( (byte*)pThis + 292 );
    }

    internal unsafe static uint CUtteranceAlignment_GetNumWord( CUtteranceAlignment * pThis )
    {
       // The word count is the int at offset 8, reinterpreted as uint.
       return (uint)*(int*)( (byte*)pThis + 8 );
    }

    internal unsafe static CWordAlignment * CUtteranceAlignment_GetWord( CUtteranceAlignment * pThis, uint i )
    {
       // The word array pointer is at offset 12 and each element is 300 bytes, the size of
       // CWordAlignment, whose last field is the 4-byte pointer at 296. For i = 2 the result is
       // base + 600. There is no check against GetNumWord.
       return ( CWordAlignment* )( ( i * 300u ) + *(byte**)( (byte*)pThis + 12 ) );
    }

    internal unsafe static CWordAlignment * CUtteranceAlignment_GetWordConst( CUtteranceAlignment * pThis, uint i )
    {
       // Uses the same base pointer and stride as GetWord.
       return ( CWordAlignment* )( ( i * 300u ) + *(byte**)( (byte*)pThis + 12 ) );
    }

    internal unsafe static uint CUtteranceAlignment_GetSilCount( CUtteranceAlignment * pThis )
    {
       // The silence count is the int at offset 40, reinterpreted as uint.
       return (uint)*(int*)( (byte*)pThis + 40 );
    }

    internal unsafe static CUtteranceGrade * CUtteranceAlignment_GetGrade( CUtteranceAlignment * pThis )
    {
       // The grade is embedded at offset 48. Its last field ends at 48 + 172 = 220, just before
       // the array pointer at offset 224.
       return ( CUtteranceGrade* )( (byte*)pThis + 48 );
    }

    internal unsafe static CUtteranceGrade * CUtteranceAlignment_GetGradeConst( CUtteranceAlignment * pThis )
    {
       // Same address as GetGrade.
       return ( CUtteranceGrade* )( (byte*)pThis + 48 );
    }

    internal unsafe static CPhonemeSet * CUtteranceAlignment_GetPhoneSet( CUtteranceAlignment * pThis )
    {
       // The phoneme set is held by pointer at offset 16, and the stored pointer is returned. The
       // wave-frame def, by contrast, is embedded at 20, and its address is returned.
       return *(CPhonemeSet**)( (byte*)pThis + 16 );
    }

    internal unsafe static CWaveFrameDef * CUtteranceAlignment_GetWaveFrameDef( CUtteranceAlignment * pThis )
    {
       // Returns an address inside the alignment object, so the def's lifetime is the alignment's
       // own.
       return ( CWaveFrameDef* )( (byte*)pThis + 20 );
    }

    internal unsafe static bool * CUtteranceAlignment_GetMispronunciationArray( CUtteranceAlignment * pThis )
    {
       // Returns the bool pointer stored at offset 224.
       return *(bool**)( (byte*)pThis + 224 );
    }

    internal unsafe static bool CSignalProcessing_GetClippingMode( CSignalProcessing * pThis )
    {
       // The clipping mode is the byte at offset 4, and any nonzero value means on.
       return *(byte*)( (byte*)pThis + 4 ) != 0;
    }

    internal unsafe static uint CSignalProcessing_GetFrameNumber( CSignalProcessing * pThis )
    {
       // The frame number is the int at offset 56. The RMS statistics sit at 52, 60 and 64, and
       // all of them are reinterpreted as uint.
       return (uint)*(int*)( (byte*)pThis + 56 );
    }

    internal unsafe static uint CSignalProcessing_GetAverageRMS( CSignalProcessing * pThis )
    {
       // The average RMS is at offset 52, just before the frame number.
       return (uint)*(int*)( (byte*)pThis + 52 );
    }

    internal unsafe static uint CSignalProcessing_GetMaxRMS( CSignalProcessing * pThis )
    {
       // The maximum RMS is at offset 60.
       return (uint)*(int*)( (byte*)pThis + 60 );
    }

    internal unsafe static uint CSignalProcessing_GetMinRMS( CSignalProcessing * pThis )
    {
       // The minimum RMS is at offset 64.
       return (uint)*(int*)( (byte*)pThis + 64 );
    }

    /// <summary>
    /// Runs prv, then frees the memory when bit 0 of flags is set. The pointer is returned either
    /// way.
    /// </summary>
    internal unsafe static void * CSignalProcessing_DeletingDestructor( CSignalProcessing * pThis, uint flags )
    {
       prv( pThis );
       if ( ( uint )( flags & 1u ) != 0u )
          delete( ( void* )pThis );
       return ( void* )pThis;
    }

    /// <summary>
    /// The beginning goes to offset 0 and the end to offset 4, and the next-segment link at 8 is
    /// reset to 0. The 12-byte total matches the stride that CToneSegmentRangeVector_Size divides
    /// by.
    /// </summary>
    internal unsafe static CToneSegmentRange * CToneSegmentRange_Construct( CToneSegmentRange * pThis, uint nS, uint nE )
    {
       *(int*)pThis = (int)nS;
       *(int*)( (byte*)pThis + 4 ) = (int)nE;
       *(int*)( (byte*)pThis + 8 ) = 0;
       return pThis;
    }

    /// <summary>
    /// Copies all three ints from r, including the next-segment link.
    /// </summary>
    internal unsafe static CToneSegmentRange * CToneSegmentRange_CopyConstruct( CToneSegmentRange * pThis, CToneSegmentRange * r )
    {
       *(int*)pThis = *(int*)r;
       *(int*)( (byte*)pThis + 4 ) = *(int*)( (byte*)r + 4 );
       *(int*)( (byte*)pThis + 8 ) = *(int*)( (byte*)r + 8 );
       return pThis;
    }

    /// <summary>
    /// Does the same copy as the copy constructor but on an existing range. Self-assignment copies
    /// each field onto itself.
    /// </summary>
    internal unsafe static CToneSegmentRange * CToneSegmentRange_Assign( CToneSegmentRange * pThis, CToneSegmentRange * s )
    {
       *(int*)pThis = *(int*)s;
       *(int*)( (byte*)pThis + 4 ) = *(int*)( (byte*)s + 4 );
       *(int*)( (byte*)pThis + 8 ) = *(int*)( (byte*)s + 8 );
       return pThis;
    }

    internal unsafe static uint CToneSegmentRange_GetDuration( CToneSegmentRange * pThis )
    {
       // Subtracts the beginning from the end and returns the result as uint. A start of 10 and an
       // end of 25 give 15. If the end were below the start, say 25 and 10, the int difference -15
       // would become 4294967281.
       return (uint)( *(int*)( (byte*)pThis + 4 ) - *(int*)pThis );
    }

    internal unsafe static uint CToneSegmentRange_GetBeginning( CToneSegmentRange * pThis )
    {
       // The beginning is the int at offset 0.
       return (uint)*(int*)pThis;
    }

    internal unsafe static uint CToneSegmentRange_GetEnd( CToneSegmentRange * pThis )
    {
       // The end is the int at offset 4.
       return (uint)*(int*)( (byte*)pThis + 4 );
    }

    /// <summary>
    /// Changes only the beginning. The end is not adjusted to stay above it.
    /// </summary>
    internal unsafe static void CToneSegmentRange_SetBeginning( CToneSegmentRange * pThis, uint n )
    {
       *(int*)pThis = (int)n;
    }

    /// <summary>
    /// Changes only the end.
    /// </summary>
    internal unsafe static void CToneSegmentRange_SetEnd( CToneSegmentRange * pThis, uint n )
    {
       *(int*)( (byte*)pThis + 4 ) = (int)n;
    }

    internal unsafe static int CToneSegmentRange_GetNextToneSeg( CToneSegmentRange * pThis )
    {
       // The link int at offset 8 is zero after Construct or Clear.
       return *(int*)( (byte*)pThis + 8 );
    }

    /// <summary>
    /// Stores any int, including a negative one.
    /// </summary>
    internal unsafe static void CToneSegmentRange_SetNextToneSeg( CToneSegmentRange * pThis, int n )
    {
       *(int*)( (byte*)pThis + 8 ) = n;
    }

    /// <summary>
    /// This overload copies only the end of s. The beginning and the link stay unchanged, so the
    /// range can be stretched up to s's end.
    /// </summary>
    internal unsafe static void CToneSegmentRange_SetEnd( CToneSegmentRange * pThis, CToneSegmentRange * s )
    {
       *(int*)( (byte*)pThis + 4 ) = *(int*)( (byte*)s + 4 );
    }

    internal unsafe static bool CToneSegmentRange_IsSameRange( CToneSegmentRange * pThis, CToneSegmentRange * s )
    {
       // Compares only the beginning and the end, not the link at offset 8. So [5, 9] linking to 1
       // and [5, 9] linking to 3 count as the same range.
       var d = ( *(int*)pThis == *(int*)s && *(int*)( (byte*)pThis + 4 ) == *(int*)( (byte*)s + 4 ) );
       bool b;
       if ( d )
          b = true;
       else
          b = false;
       return b;
    }

    /// <summary>
    /// Zeroes all three ints, giving the same state as Construct(0, 0).
    /// </summary>
    internal unsafe static void CToneSegmentRange_Clear( CToneSegmentRange * pThis )
    {
       *(int*)pThis = 0;
       *(int*)( (byte*)pThis + 4 ) = 0;
       *(int*)( (byte*)pThis + 8 ) = 0;
    }

    internal unsafe static int CToneSegmentRangeVector_Size( CToneSegmentRangeVector * pThis )
    {
       // Takes the byte distance between the ints at offsets 16 and 12 and divides it by 12, the
       // size of one range. Values 36 bytes apart give 3 entries, and equal values give 0.
       return ( *(int*)( (byte*)pThis + 16 ) - *(int*)( (byte*)pThis + 12 ) ) / 12;
    }

    /// <summary>
    /// Allocates a 4-byte block, writes a back-pointer to pThis into it, and stores the block in
    /// pThis's first slot. other isn't read, so the copy gets its own block instead of sharing the
    /// source's.
    /// </summary>
    internal unsafe static std.ey * ContainerBase_CopyConstruct( std.ey * pThis, std.ey * other )
    {
       void* memory = @new( 4u );
       std._Aux_cont* proxy;
       std._Aux_cont* allocated = ( std._Aux_cont* )memory;
       var constructed = false;
       try
       {
          // When the allocation returns null, no back-pointer is written and pThis ends up holding
          // null.
          if ( memory != null )
          {
             *(std.ey**)memory = pThis;
             proxy = ( std._Aux_cont* )memory;
          }
          else
             proxy = null;
          // The flag is set only after the block is wired up. If anything before it throws, the
          // finally block frees the new memory so that it isn't leaked.
          constructed = true;
       }
       finally
       {
          if ( !constructed )
             delete( ( void* )allocated, memory );
       }
       *(std._Aux_cont**)pThis = proxy;
       return pThis;
    }

    internal unsafe static void ContainerBase_Destruct( std.ey * pThis )
    {
       // Frees the block through the pointer in pThis's first slot. A constructor must have run
       // first, or delete receives whatever that slot held.
       delete( *(void**)pThis );
    }

    internal unsafe static std.ey * ContainerBase_Assign( std.ey * pThis, std.ey * other )
    {
       // Returns pThis untouched. Each container keeps its own block, whose back-pointer must keep
       // pointing at that same container.
       return pThis;
    }

    /// <summary>
    /// Follows the same steps as ContainerBase_CopyConstruct but takes no source: it allocates,
    /// writes the back-pointer and stores the block in pThis.
    /// </summary>
    internal unsafe static void ContainerBase_Construct( std.ey * pThis )
    {
       void* memory = @new( 4u );
       std._Aux_cont* proxy;
       std._Aux_cont* allocated = ( std._Aux_cont* )memory;
       var constructed = false;
       try
       {
          if ( memory != null )
          {
             *(std.ey**)memory = pThis;
             proxy = ( std._Aux_cont* )memory;
          }
          else
             proxy = null;
          constructed = true;
       }
       finally
       {
          if ( !constructed )
             delete( ( void* )allocated, memory );
       }
       *(std._Aux_cont**)pThis = proxy;
    }

    internal unsafe static CToneSegmentRangeVector * CToneSegmentRangeVector_Construct( CToneSegmentRangeVector * pThis )
    {
       // Construction is handed to the single-argument ivc overload.
       ivc( ( std.ez* )pThis );
       return pThis;
    }

    internal unsafe static CToneSegmentRangeVector * CToneSegmentRangeVector_CopyConstruct( CToneSegmentRangeVector * pThis, CToneSegmentRangeVector * other )
    {
       // The two-argument ivc overload receives both vectors.
       ivc( ( std.ez* )pThis, ( std.ez* )other );
       return pThis;
    }

    internal unsafe static CToneSegmentRangeVector * CToneSegmentRangeVector_Assign( CToneSegmentRangeVector * pThis, CToneSegmentRangeVector * other )
    {
       // Assignment is handed to Vector_Assign, and pThis is returned for chaining.
       Vector_Assign( ( std.ez* )pThis, ( std.ez* )other );
       return pThis;
    }

    internal unsafe static double CToneSegmentInformation_GetPitchMean( CToneSegmentInformation * pThis )
    {
       // The pitch mean is the double at offset 8 and the variance is the double at 16.
       return *(double*)( (byte*)pThis + 8 );
    }

    internal unsafe static double CToneSegmentInformation_GetPitchVar( CToneSegmentInformation * pThis )
    {
       // The variance is the double at offset 16.
       return *(double*)( (byte*)pThis + 16 );
    }

    internal unsafe static uint CToneSegmentInformation_GetUtteranceLevelPitchMax( CToneSegmentInformation * pThis )
    {
       // Reads the int at offset 24, reinterpreted as uint.
       return (uint)*(int*)( (byte*)pThis + 24 );
    }

    internal unsafe static uint CToneSegmentInformation_GetUtteranceLevelPitchMin( CToneSegmentInformation * pThis )
    {
       // Reads the int at offset 28, reinterpreted as uint.
       return (uint)*(int*)( (byte*)pThis + 28 );
    }

    internal unsafe static uint CToneSegmentInformation_GetPitchContourLength( CToneSegmentInformation * pThis )
    {
       // Subtracts the int at offset 24 from the int at offset 28, which are the beginning and end
       // of the range that GetRange returns, so this equals that range's duration. For example,
       // 100 and 160 give 60.
       return (uint)( *(int*)( (byte*)pThis + 24 + 4 ) - *(int*)( (byte*)pThis + 24 ) );
    }

    internal unsafe static CToneSegmentRange * CToneSegmentInformation_GetRange( CToneSegmentInformation * pThis )
    {
       // Returns the address of the 12-byte range embedded at offset 24. Writes through it change
       // this object.
       return ( CToneSegmentRange* )( (byte*)pThis + 24 );
    }

    internal unsafe static CToneSegmentRange * CToneSegmentInformation_GetRangeConst( CToneSegmentInformation * pThis )
    {
       // Same address as GetRange.
       return ( CToneSegmentRange* )( (byte*)pThis + 24 );
    }

    internal unsafe static uint CToneSegmentInformation_GetPitchMax( CToneSegmentInformation * pThis )
    {
       // The per-segment pitch maximum is at offset 36, just after the embedded range at offsets
       // 24 to 35.
       return (uint)*(int*)( (byte*)pThis + 36 );
    }

    internal unsafe static uint CToneSegmentInformation_GetPitchMin( CToneSegmentInformation * pThis )
    {
       // The per-segment pitch minimum is at offset 40.
       return (uint)*(int*)( (byte*)pThis + 40 );
    }

    internal unsafe static double CToneSegmentInformation_GetBeginningF0( CToneSegmentInformation * pThis )
    {
       // The F0 values are doubles at offsets 48 to 80: beginning, ending, maximum, minimum and
       // span.
       return *(double*)( (byte*)pThis + 48 );
    }

    internal unsafe static double CToneSegmentInformation_GetEndingF0( CToneSegmentInformation * pThis )
    {
       // The ending F0 is the double at offset 56.
       return *(double*)( (byte*)pThis + 56 );
    }

    internal unsafe static double CToneSegmentInformation_GetF0Max( CToneSegmentInformation * pThis )
    {
       // The F0 maximum is the double at offset 64.
       return *(double*)( (byte*)pThis + 64 );
    }

    internal unsafe static double CToneSegmentInformation_GetF0Min( CToneSegmentInformation * pThis )
    {
       // The F0 minimum is the double at offset 72.
       return *(double*)( (byte*)pThis + 72 );
    }

    internal unsafe static double CToneSegmentInformation_GetSpan( CToneSegmentInformation * pThis )
    {
       // The span is the double at offset 80. Nothing in these accessors derives it from the
       // maximum and minimum.
       return *(double*)( (byte*)pThis + 80 );
    }

    /// <summary>
    /// Overwrites the beginning F0 at offset 48.
    /// </summary>
    internal unsafe static void CToneSegmentInformation_SetBeginningF0( CToneSegmentInformation * pThis, double f )
    {
       *(double*)( (byte*)pThis + 48 ) = f;
    }

    /// <summary>
    /// Overwrites the ending F0 at offset 56.
    /// </summary>
    internal unsafe static void CToneSegmentInformation_SetEndingF0( CToneSegmentInformation * pThis, double f )
    {
       *(double*)( (byte*)pThis + 56 ) = f;
    }
}
