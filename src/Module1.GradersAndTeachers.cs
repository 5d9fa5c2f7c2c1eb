internal partial class Module1 {
    /// <summary>
    /// Copies six doubles at offsets 8 through 48 and nine ints at 56 through 88 from b into a,
    /// field by field. Bytes 8 to 91 of a end up equal to b, while its first 8 bytes keep their
    /// values. The ints start right after the last double (48 + 8 = 56). Returning a lets calls
    /// chain, as CGrader_Assign does for the pitch grader it holds at offset 2216. If a and b are
    /// the same object, each store writes back the value it just read, so nothing changes.
    /// </summary>
    internal static unsafe CPitchGrader* CPitchGrader_Assign(CPitchGrader* a, CPitchGrader* b) {
        *(double*)((nint)a + 8) = *(double*)((nint)b + 8);
        *(double*)((nint)a + 16) = *(double*)((nint)b + 16);
        *(double*)((nint)a + 24) = *(double*)((nint)b + 24);
        *(double*)((nint)a + 32) = *(double*)((nint)b + 32);
        *(double*)((nint)a + 40) = *(double*)((nint)b + 40);
        *(double*)((nint)a + 48) = *(double*)((nint)b + 48);
        *(int*)((nint)a + 56) = *(int*)((nint)b + 56);
        *(int*)((nint)a + 60) = *(int*)((nint)b + 60);
        *(int*)((nint)a + 64) = *(int*)((nint)b + 64);
        *(int*)((nint)a + 68) = *(int*)((nint)b + 68);
        *(int*)((nint)a + 72) = *(int*)((nint)b + 72);
        *(int*)((nint)a + 76) = *(int*)((nint)b + 76);
        *(int*)((nint)a + 80) = *(int*)((nint)b + 80);
        *(int*)((nint)a + 84) = *(int*)((nint)b + 84);
        *(int*)((nint)a + 88) = *(int*)((nint)b + 88);
        return a;
    }

    /// <summary>
    /// Runs prd on a, then releases the storage with delete only when bit 0 of b is set. Other bits
    /// of b are ignored, so b = 2 acts like 0 and b = 3 acts like 1. With b = 0 only prd runs and
    /// the memory is not released. The method always returns a, so after a call with bit 0 set the
    /// result points at freed storage and must not be used.
    /// </summary>
    internal static unsafe void* CPitchGrader_DeletingDestructor(CPitchGrader* a, uint b) {
        prd(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Returns the int at offset 0 of a VocabErrorDetect, the first field that both copy routines
    /// transfer.
    /// </summary>
    internal static unsafe int ijt(VocabErrorDetect* a) {
        return *(int*)a;
    }

    /// <summary>
    /// Sets up only the member at offset 8, through ixf. The ints at 0 and 4 are not written, so
    /// they keep whatever the storage held until a copy or another write sets them.
    /// </summary>
    internal static unsafe VocabErrorDetect* VocabErrorDetect_Construct(VocabErrorDetect* a) {
        ixf((std.gl*)((nint)a + 8));
        return a;
    }

    /// <summary>
    /// Differs from VocabErrorDetect_Assign only in copying the container at +8 with ixf instead
    /// of ixh.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe VocabErrorDetect* VocabErrorDetect_Construct(VocabErrorDetect* a, VocabErrorDetect* b) {
        *(int*)a = *(int*)b;
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        ixf((std.gl*)((nint)a + 8), (std.gl*)((nint)b + 8));
        return a;
    }

    /// <summary>
    /// Copies the ints at offsets 0 and 4 directly and leaves the member at offset 8 to ixh, which
    /// gets a's member as its first argument and b's as its second. The two ints fill offsets 0 to
    /// 7, so the member starts right after them.
    /// </summary>
    internal static unsafe VocabErrorDetect* VocabErrorDetect_Assign(VocabErrorDetect* a, VocabErrorDetect* b) {
        *(int*)a = *(int*)b;
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        ixh((std.gl*)((nint)a + 8), (std.gl*)((nint)b + 8));
        return a;
    }

    /// <summary>
    /// Copies four ints at offsets 4, 8, 12 and 16, so bytes 4 to 19 of a match b while its first 4
    /// bytes are kept. The five assigns that follow, fh_Assign included, have this exact shape.
    /// CGrader_Assign copies its five 20-byte blocks at 2112, 2132, 2152, 2172 and 2192 the same
    /// way.
    /// </summary>
    internal static unsafe CTimingPercentDiffPenaltyTable* CTimingPercentDiffPenaltyTable_Assign(CTimingPercentDiffPenaltyTable* a, CTimingPercentDiffPenaltyTable* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        *(int*)((nint)a + 16) = *(int*)((nint)b + 16);
        return a;
    }

    /// <summary>
    /// Same four-int copy at offsets 4 through 16 as the penalty tables, and offset 0 of a is again
    /// left untouched.
    /// </summary>
    internal static unsafe fh* fh_Assign(fh* a, fh* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        *(int*)((nint)a + 16) = *(int*)((nint)b + 16);
        return a;
    }

    internal static unsafe CTimingPausePenaltyTable* CTimingPausePenaltyTable_Assign(CTimingPausePenaltyTable* a, CTimingPausePenaltyTable* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        *(int*)((nint)a + 16) = *(int*)((nint)b + 16);
        return a;
    }

    internal static unsafe CTimingPausePenaltyTable2* CTimingPausePenaltyTable2_Assign(CTimingPausePenaltyTable2* a, CTimingPausePenaltyTable2* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        *(int*)((nint)a + 16) = *(int*)((nint)b + 16);
        return a;
    }

    internal static unsafe CIntensityPercentDiffPenaltyTable* CIntensityPercentDiffPenaltyTable_Assign(CIntensityPercentDiffPenaltyTable* a, CIntensityPercentDiffPenaltyTable* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        *(int*)((nint)a + 16) = *(int*)((nint)b + 16);
        return a;
    }

    internal static unsafe CPitchPercentDiffPenaltyTable* CPitchPercentDiffPenaltyTable_Assign(CPitchPercentDiffPenaltyTable* a, CPitchPercentDiffPenaltyTable* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        *(int*)((nint)a + 16) = *(int*)((nint)b + 16);
        return a;
    }

    /// <summary>
    /// Reads the double at 2080. It is the first of the four doubles that CGrader_Assign copies
    /// between the pronunciation grader and the 20-byte blocks.
    /// </summary>
    internal static unsafe double ila(CGrader* a) {
        return *(double*)((nint)a + 2080);
    }

    /// <summary>
    /// Reads offset 2104, the fourth of the doubles CGrader_Assign copies, not the second.
    /// </summary>
    internal static unsafe double ilb(CGrader* a) {
        return *(double*)((nint)a + 2104);
    }

    /// <summary>
    /// Reads the double at 2088, the second of those four. The fourth is read by ilb, not by this
    /// method.
    /// </summary>
    internal static unsafe double ilc(CGrader* a) {
        return *(double*)((nint)a + 2088);
    }

    /// <summary>
    /// Reads the double at 2096, the third of the four.
    /// </summary>
    internal static unsafe double ild(CGrader* a) {
        return *(double*)((nint)a + 2096);
    }

    /// <summary>
    /// Returns an address inside a, not a copy. The pronunciation grader is embedded at offset 8
    /// and runs up to 2080, where the four doubles begin. Writes through the result change a
    /// itself, and the pointer is usable only as long as a is.
    /// </summary>
    internal static unsafe CPronunciationGrader* CGrader_GetPronunciationGrader(CGrader* a) {
        return (CPronunciationGrader*)((nint)a + 8);
    }

    /// <summary>
    /// The pitch grader is embedded at 2216 and takes 92 bytes (the int at 88 plus 4). It ends at
    /// 2308, just below the timing grader at 2312.
    /// </summary>
    internal static unsafe CPitchGrader* CGrader_GetPitchGrader(CGrader* a) {
        return (CPitchGrader*)((nint)a + 2216);
    }

    /// <summary>
    /// The timing grader is embedded at 2312. CGrader_Assign copies it in place with
    /// CTimingGrader_Assign.
    /// </summary>
    internal static unsafe CTimingGrader* CGrader_GetTimingGrader(CGrader* a) {
        return (CTimingGrader*)((nint)a + 2312);
    }

    /// <summary>
    /// Returns the address at offset 3160 inside a. Like the other getters, it is valid only while
    /// a is.
    /// </summary>
    internal static unsafe CIntensityGrader* CGrader_GetIntensityGrader(CGrader* a) {
        return (CIntensityGrader*)((nint)a + 3160);
    }

    /// <summary>
    /// Copies a CGrader member by member in address order. The order is: the pronunciation grader
    /// through iit, four doubles, five 20-byte blocks, the pitch and timing graders, a
    /// VocabErrorDetect, then two members through ixe. Each nested part is copied at the same
    /// offset in a and b, so both arguments must be full CGrader objects. Bytes 0 to 7 of a are
    /// among those never written.
    /// </summary>
    internal static unsafe CGrader* CGrader_Assign(CGrader* a, CGrader* b) {
        iit((CPronunciationGrader*)((nint)a + 8), (CPronunciationGrader*)((nint)b + 8));
        *(double*)((nint)a + 2080) = *(double*)((nint)b + 2080);
        *(double*)((nint)a + 2088) = *(double*)((nint)b + 2088);
        *(double*)((nint)a + 2096) = *(double*)((nint)b + 2096);
        *(double*)((nint)a + 2104) = *(double*)((nint)b + 2104);
        *(int*)((nint)a + 2112 + 4) = *(int*)((nint)b + 2112 + 4);
        *(int*)((nint)a + 2112 + 8) = *(int*)((nint)b + 2112 + 8);
        *(int*)((nint)a + 2112 + 12) = *(int*)((nint)b + 2112 + 12);
        *(int*)((nint)a + 2112 + 16) = *(int*)((nint)b + 2112 + 16);
        *(int*)((nint)a + 2132 + 4) = *(int*)((nint)b + 2132 + 4);
        *(int*)((nint)a + 2132 + 8) = *(int*)((nint)b + 2132 + 8);
        *(int*)((nint)a + 2132 + 12) = *(int*)((nint)b + 2132 + 12);
        *(int*)((nint)a + 2132 + 16) = *(int*)((nint)b + 2132 + 16);
        *(int*)((nint)a + 2152 + 4) = *(int*)((nint)b + 2152 + 4);
        *(int*)((nint)a + 2152 + 8) = *(int*)((nint)b + 2152 + 8);
        *(int*)((nint)a + 2152 + 12) = *(int*)((nint)b + 2152 + 12);
        *(int*)((nint)a + 2152 + 16) = *(int*)((nint)b + 2152 + 16);
        *(int*)((nint)a + 2172 + 4) = *(int*)((nint)b + 2172 + 4);
        *(int*)((nint)a + 2172 + 8) = *(int*)((nint)b + 2172 + 8);
        *(int*)((nint)a + 2172 + 12) = *(int*)((nint)b + 2172 + 12);
        *(int*)((nint)a + 2172 + 16) = *(int*)((nint)b + 2172 + 16);
        *(int*)((nint)a + 2192 + 4) = *(int*)((nint)b + 2192 + 4);
        *(int*)((nint)a + 2192 + 8) = *(int*)((nint)b + 2192 + 8);
        *(int*)((nint)a + 2192 + 12) = *(int*)((nint)b + 2192 + 12);
        *(int*)((nint)a + 2192 + 16) = *(int*)((nint)b + 2192 + 16);
        // Each of the five 20-byte blocks above is copied as four ints at +4 to +16, so its first
        // int (at 2112, 2132 and so on) is skipped. For example, the block at 2112 copies bytes
        // 2116 to 2131. CPitchGrader_Assign then skips its own first 8 bytes, 2216 to 2223.
        CPitchGrader_Assign((CPitchGrader*)((nint)a + 2216), (CPitchGrader*)((nint)b + 2216));
        CTimingGrader_Assign((CTimingGrader*)((nint)a + 2312), (CTimingGrader*)((nint)b + 2312));
        // Same steps as VocabErrorDetect_Assign, including the copy of the first int and the use of
        // ixh for the container at +8.
        VocabErrorDetect* target = (VocabErrorDetect*)((nint)a + 3164);
        VocabErrorDetect* source = (VocabErrorDetect*)((nint)b + 3164);
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        ixh((std.gl*)((nint)target + 8), (std.gl*)((nint)source + 8));
        // The members at 3196 and 3228 are 32 bytes apart, and each is passed to ixe as a pair
        // with a's first. 3196 is where the 32 bytes starting at the VocabErrorDetect at 3164 end.
        ixe((std.ef*)((nint)a + 3196), (std.ef*)((nint)b + 3196));
        ixe((std.ef*)((nint)a + 3228), (std.ef*)((nint)b + 3228));
        return a;
    }

    /// <summary>
    /// Same shape as CPitchGrader_DeletingDestructor, with prc run first. Bit 0 of b alone decides
    /// whether delete follows.
    /// </summary>
    internal static unsafe void* CGrader_DeletingDestructor(CGrader* a, uint b) {
        prc(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Copies nothing, so a keeps all of its own state. The same holds for
    /// CPhStateDurationGraderTW_Assign, CMatchPitchWithTone_Assign, CPitchGraderTW_Assign and
    /// CLogProbRatioGraderJP_Assign.
    /// </summary>
    internal static unsafe CLogProbRatioGraderTW* CLogProbRatioGraderTW_Assign(CLogProbRatioGraderTW* a, CLogProbRatioGraderTW* b) {
        return a;
    }

    /// <summary>
    /// Runs prb, then deletes only when bit 0 of b is set. The returned a must not be used after a
    /// delete.
    /// </summary>
    internal static unsafe void* CLogProbRatioGraderTW_DeletingDestructor(CLogProbRatioGraderTW* a, uint b) {
        prb(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Copies a CFormantGraderTW region by region from offset 8 through 19851, leaving a's first 8
    /// bytes unchanged. In order, the regions are: 320 bytes, seven arrays of 320 ints (1280 bytes
    /// each), four tables of 32 rows of ten doubles (2560 bytes each), another 320 bytes, and one
    /// final int. Each region starts where the previous one ends: 8 + 320 = 328, 328 + 1280 = 1608,
    /// and 8008 + 1280 = 9288, where the doubles begin.
    /// </summary>
    internal static unsafe CFormantGraderTW* CFormantGraderTW_Assign(CFormantGraderTW* a, CFormantGraderTW* b) {
        CFormantGraderTW* target;
        CFormantGraderTW* source;
        uint count;
        // The distance from a to b is computed once, so any address in a plus offset is the
        // matching address in b. The byte and int loops read through target + offset instead of
        // keeping a second pointer. For example, with a at 1000 and b at 50000, offset is 49000,
        // and target a + 8 reads b + 8.
        int offset = (int)((nint)b - (nint)a);

        target = (CFormantGraderTW*)((nint)a + 8);
        // Each loop is a do-while with a fixed count, so its body runs exactly count times. None
        // of the counts here is zero.
        count = 320U;
        do {
            *(byte*)target = *(byte*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 1);
            count--;
        } while (count > 0U);

        // The seven int arrays start at 328, 1608, 2888, 4168, 5448, 6728 and 8008. Each holds 320
        // ints, so the target steps by 4 bytes per pass.
        target = (CFormantGraderTW*)((nint)a + 328);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        target = (CFormantGraderTW*)((nint)a + 1608);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        target = (CFormantGraderTW*)((nint)a + 2888);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        target = (CFormantGraderTW*)((nint)a + 4168);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        target = (CFormantGraderTW*)((nint)a + 5448);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        target = (CFormantGraderTW*)((nint)a + 6728);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        target = (CFormantGraderTW*)((nint)a + 8008);
        count = 320U;
        do {
            *(int*)target = *(int*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 4);
            count--;
        } while (count > 0U);

        // Each double table is copied row by row. source starts 16 bytes ahead of the matching
        // place in b (9304 against 9288), so source - 8 lines up with target + 8 and source + k
        // with target + k + 16. The first double of a row is read through offset instead. Each
        // pass copies ten doubles (80 bytes) and moves both pointers by 80. The 32 passes cover
        // 2560 bytes and end at 11848, where the next table starts.
        source = (CFormantGraderTW*)((nint)b + 9304);
        target = (CFormantGraderTW*)((nint)a + 9288);
        count = 32U;
        do {
            *(double*)target = *(double*)((nint)target + offset);
            *(double*)((nint)target + 8) = *(double*)((nint)source - 8);
            *(double*)((nint)target + 16) = *(double*)source;
            *(double*)((nint)target + 24) = *(double*)((nint)source + 8);
            *(double*)((nint)target + 32) = *(double*)((nint)source + 16);
            *(double*)((nint)target + 40) = *(double*)((nint)source + 24);
            *(double*)((nint)target + 48) = *(double*)((nint)source + 32);
            *(double*)((nint)target + 56) = *(double*)((nint)source + 40);
            *(double*)((nint)target + 64) = *(double*)((nint)source + 48);
            *(double*)((nint)target + 72) = *(double*)((nint)source + 56);
            target = (CFormantGraderTW*)((nint)target + 80);
            source = (CFormantGraderTW*)((nint)source + 80);
            count--;
        } while (count > 0U);

        // The second table covers 11848 to 14407, with source again 16 bytes ahead at 11864.
        source = (CFormantGraderTW*)((nint)b + 11864);
        target = (CFormantGraderTW*)((nint)a + 11848);
        count = 32U;
        do {
            *(double*)target = *(double*)((nint)target + offset);
            *(double*)((nint)target + 8) = *(double*)((nint)source - 8);
            *(double*)((nint)target + 16) = *(double*)source;
            *(double*)((nint)target + 24) = *(double*)((nint)source + 8);
            *(double*)((nint)target + 32) = *(double*)((nint)source + 16);
            *(double*)((nint)target + 40) = *(double*)((nint)source + 24);
            *(double*)((nint)target + 48) = *(double*)((nint)source + 32);
            *(double*)((nint)target + 56) = *(double*)((nint)source + 40);
            *(double*)((nint)target + 64) = *(double*)((nint)source + 48);
            *(double*)((nint)target + 72) = *(double*)((nint)source + 56);
            target = (CFormantGraderTW*)((nint)target + 80);
            source = (CFormantGraderTW*)((nint)source + 80);
            count--;
        } while (count > 0U);

        // The third table covers 14408 to 16967, with source starting at 16424 in b.
        source = (CFormantGraderTW*)((nint)b + 14424);
        target = (CFormantGraderTW*)((nint)a + 14408);
        count = 32U;
        do {
            *(double*)target = *(double*)((nint)target + offset);
            *(double*)((nint)target + 8) = *(double*)((nint)source - 8);
            *(double*)((nint)target + 16) = *(double*)source;
            *(double*)((nint)target + 24) = *(double*)((nint)source + 8);
            *(double*)((nint)target + 32) = *(double*)((nint)source + 16);
            *(double*)((nint)target + 40) = *(double*)((nint)source + 24);
            *(double*)((nint)target + 48) = *(double*)((nint)source + 32);
            *(double*)((nint)target + 56) = *(double*)((nint)source + 40);
            *(double*)((nint)target + 64) = *(double*)((nint)source + 48);
            *(double*)((nint)target + 72) = *(double*)((nint)source + 56);
            target = (CFormantGraderTW*)((nint)target + 80);
            source = (CFormantGraderTW*)((nint)source + 80);
            count--;
        } while (count > 0U);

        // The fourth table covers 16968 to 19527. The final byte run begins right where it ends.
        source = (CFormantGraderTW*)((nint)b + 16984);
        target = (CFormantGraderTW*)((nint)a + 16968);
        count = 32U;
        do {
            *(double*)target = *(double*)((nint)target + offset);
            *(double*)((nint)target + 8) = *(double*)((nint)source - 8);
            *(double*)((nint)target + 16) = *(double*)source;
            *(double*)((nint)target + 24) = *(double*)((nint)source + 8);
            *(double*)((nint)target + 32) = *(double*)((nint)source + 16);
            *(double*)((nint)target + 40) = *(double*)((nint)source + 24);
            *(double*)((nint)target + 48) = *(double*)((nint)source + 32);
            *(double*)((nint)target + 56) = *(double*)((nint)source + 40);
            *(double*)((nint)target + 64) = *(double*)((nint)source + 48);
            *(double*)((nint)target + 72) = *(double*)((nint)source + 56);
            target = (CFormantGraderTW*)((nint)target + 80);
            source = (CFormantGraderTW*)((nint)source + 80);
            count--;
        } while (count > 0U);

        // The last 320-byte run covers 19528 to 19847. The single int at 19848 then ends the copy
        // at byte 19851.
        target = (CFormantGraderTW*)((nint)a + 19528);
        count = 320U;
        do {
            *(byte*)target = *(byte*)((nint)target + offset);
            target = (CFormantGraderTW*)((nint)target + 1);
            count--;
        } while (count > 0U);

        *(int*)((nint)a + 19848) = *(int*)((nint)b + 19848);
        return a;
    }

    /// <summary>
    /// Runs pra, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CFormantGraderTW_DeletingDestructor(CFormantGraderTW* a, uint b) {
        pra(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    internal static unsafe CPhStateDurationGraderTW* CPhStateDurationGraderTW_Assign(CPhStateDurationGraderTW* a, CPhStateDurationGraderTW* b) {
        return a;
    }

    /// <summary>
    /// Runs pqz, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CPhStateDurationGraderTW_DeletingDestructor(CPhStateDurationGraderTW* a, uint b) {
        pqz(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Reads the double at 16392. ilz, ima and imb read the next three, 8 bytes apart, so these
    /// four fields span 16392 to 16423.
    /// </summary>
    internal static unsafe double ily(CMoments* a) {
        return *(double*)((nint)a + 16392);
    }

    internal static unsafe double ilz(CMoments* a) {
        return *(double*)((nint)a + 16400);
    }

    internal static unsafe double ima(CMoments* a) {
        return *(double*)((nint)a + 16408);
    }

    internal static unsafe double imb(CMoments* a) {
        return *(double*)((nint)a + 16416);
    }

    /// <summary>
    /// Runs pqy, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CMoments_DeletingDestructor(CMoments* a, uint b) {
        pqy(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// The formant grader is embedded at offset 16 of a, so the returned address is valid only
    /// while a is.
    /// </summary>
    internal static unsafe CFormantGraderTW* CPronunciationGraderTW_GetFormantGrader(CPronunciationGraderTW* a) {
        return (CFormantGraderTW*)((nint)a + 16);
    }

    /// <summary>
    /// Copies only the formant grader at 16 and, through imd, the moments at 19880. Bytes 0 to 15
    /// are not written. Neither is the gap between the formant grader's last byte, 19867 (16 +
    /// 19851), and 19880.
    /// </summary>
    internal static unsafe CPronunciationGraderTW* CPronunciationGraderTW_Assign(CPronunciationGraderTW* a, CPronunciationGraderTW* b) {
        CFormantGraderTW_Assign((CFormantGraderTW*)((nint)a + 16), (CFormantGraderTW*)((nint)b + 16));
        imd((CMoments*)((nint)a + 19880), (CMoments*)((nint)b + 19880));
        return a;
    }

    internal static unsafe void* CPronunciationGraderTW_DeletingDestructor(CPronunciationGraderTW* a, uint b) {
        pqx(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// iml, imm, imn and imo differ only in the four ascending values they pass to pqw. imm, imn
    /// and imo share the spacing 10, 20, 10, each set 5 lower than the one before: 35, 45, 65, 75,
    /// then 30, 40, 60, 70, then 25, 35, 55, 65. iml's set, 35, 55, 75, 90, is spaced 20, 20, 15.
    /// </summary>
    internal static unsafe void iml(CPitchLevelInspector* a) {
        pqw(a, 35, 55, 75, 90);
    }

    internal static unsafe void imm(CPitchLevelInspector* a) {
        pqw(a, 35, 45, 65, 75);
    }

    internal static unsafe void imn(CPitchLevelInspector* a) {
        pqw(a, 30, 40, 60, 70);
    }

    internal static unsafe void imo(CPitchLevelInspector* a) {
        pqw(a, 25, 35, 55, 65);
    }

    /// <summary>
    /// Copies only the member at offset 4, through iwx. Bytes 0 to 3 of a keep their values.
    /// </summary>
    internal static unsafe CPitchLevelInspector* CPitchLevelInspector_Assign(CPitchLevelInspector* a, CPitchLevelInspector* b) {
        iwx((std.gk*)((nint)a + 4), (std.gk*)((nint)b + 4));
        return a;
    }

    /// <summary>
    /// Runs pqv, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CPitchLevelInspector_DeletingDestructor(CPitchLevelInspector* a, uint b) {
        pqv(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Returns true when the int slot at offset 4 is zero. Get and Set use this same slot, so a
    /// zero there means no tone information is attached.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CNeighborSyllableToneInfo_IsToneInformationNull(CNeighborSyllableToneInfo* a) {
        return *(int*)((nint)a + 4) == 0;
    }

    /// <summary>
    /// Turns the stored int back into a pointer. Nothing is copied: the caller gets the object
    /// passed to the setter, or null when the slot is zero.
    /// </summary>
    internal static unsafe CToneInformation* CNeighborSyllableToneInfo_GetToneInformation(CNeighborSyllableToneInfo* a) {
        return (CToneInformation*)*(int*)((nint)a + 4);
    }

    /// <summary>
    /// Stores the pointer as an int without copying the object or taking it over. Passing null
    /// makes IsToneInformationNull return true afterward.
    /// </summary>
    internal static unsafe void CNeighborSyllableToneInfo_SetToneInformation(CNeighborSyllableToneInfo* a, CToneInformation* p) {
        *(int*)((nint)a + 4) = (int)p;
    }

    /// <summary>
    /// imx and imy read and write the int at offset 8. imz and ina do the same for offset 12.
    /// </summary>
    internal static unsafe int imx(CNeighborSyllableToneInfo* a) {
        return *(int*)((nint)a + 8);
    }

    internal static unsafe void imy(CNeighborSyllableToneInfo* a, int n) {
        *(int*)((nint)a + 8) = n;
    }

    internal static unsafe int imz(CNeighborSyllableToneInfo* a) {
        return *(int*)((nint)a + 12);
    }

    internal static unsafe void ina(CNeighborSyllableToneInfo* a, int n) {
        *(int*)((nint)a + 12) = n;
    }

    /// <summary>
    /// Copies the three ints at 4, 8 and 12. The tone information slot is copied as a plain value,
    /// so afterward a and b refer to the same CToneInformation and neither has its own copy.
    /// </summary>
    internal static unsafe CNeighborSyllableToneInfo* CNeighborSyllableToneInfo_Assign(CNeighborSyllableToneInfo* a, CNeighborSyllableToneInfo* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        return a;
    }

    /// <summary>
    /// Runs pqu, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CNeighborSyllableToneInfo_DeletingDestructor(CNeighborSyllableToneInfo* a, uint b) {
        pqu(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    internal static unsafe CMatchPitchWithTone* CMatchPitchWithTone_Assign(CMatchPitchWithTone* a, CMatchPitchWithTone* b) {
        return a;
    }

    internal static unsafe CPitchGraderTW* CPitchGraderTW_Assign(CPitchGraderTW* a, CPitchGraderTW* b) {
        return a;
    }

    /// <summary>
    /// Runs pqt, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CPitchGraderTW_DeletingDestructor(CPitchGraderTW* a, uint b) {
        pqt(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// The four getters read the doubles that CGraderTW_Assign copies first: ino at 8, inq at 16,
    /// inr at 24 and inp at 32.
    /// </summary>
    internal static unsafe double ino(CGraderTW* a) {
        return *(double*)((nint)a + 8);
    }

    internal static unsafe double inp(CGraderTW* a) {
        return *(double*)((nint)a + 32);
    }

    internal static unsafe double inq(CGraderTW* a) {
        return *(double*)((nint)a + 16);
    }

    internal static unsafe double inr(CGraderTW* a) {
        return *(double*)((nint)a + 24);
    }

    /// <summary>
    /// Copies the four doubles at 8 to 39, then the two parts of the pronunciation grader, then the
    /// timing grader at 36376. Bytes 0 to 7 of a are not written.
    /// </summary>
    internal static unsafe CGraderTW* CGraderTW_Assign(CGraderTW* a, CGraderTW* b) {
        *(double*)((nint)a + 8) = *(double*)((nint)b + 8);
        *(double*)((nint)a + 16) = *(double*)((nint)b + 16);
        *(double*)((nint)a + 24) = *(double*)((nint)b + 24);
        *(double*)((nint)a + 32) = *(double*)((nint)b + 32);
        // The pronunciation grader sits at 40, so its formant part is at 40 + 16 = 56 and its
        // moments at 40 + 19880 = 19920. This matches CPronunciationGraderTW_Assign's steps, and the
        // first 16 bytes of the pronunciation grader are not copied.
        CPronunciationGraderTW* pronunciation = (CPronunciationGraderTW*)((nint)a + 40);
        CFormantGraderTW_Assign((CFormantGraderTW*)((nint)pronunciation + 16), (CFormantGraderTW*)((nint)b + 56));
        imd((CMoments*)((nint)pronunciation + 19880), (CMoments*)((nint)b + 19920));
        // The timing grader at 36376 sits past the moments. Those start at 19920 and hold doubles
        // at least up to 19920 + 16423 = 36343.
        CTimingGrader_Assign((CTimingGrader*)((nint)a + 36376), (CTimingGrader*)((nint)b + 36376));
        return a;
    }

    /// <summary>
    /// Runs pqs, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CGraderTW_DeletingDestructor(CGraderTW* a, uint b) {
        pqs(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Copies the int at 4 and the 2-byte value at 8, then hands the members at 12 and 16 to ppe.
    /// Bytes 0 to 3 and 10 to 11 of a keep their values. CPhonemeSetDJ, LEP4 and LCP assign the
    /// same way.
    /// </summary>
    internal static unsafe CPhonemeSetKK* CPhonemeSetKK_Assign(CPhonemeSetKK* a, CPhonemeSetKK* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(ushort*)((nint)a + 8) = *(ushort*)((nint)b + 8);
        ppe((ATL.bg*)((nint)a + 12), (ATL.bg*)((nint)b + 12));
        ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
        return a;
    }

    internal static unsafe CPhonemeSetDJ* CPhonemeSetDJ_Assign(CPhonemeSetDJ* a, CPhonemeSetDJ* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(ushort*)((nint)a + 8) = *(ushort*)((nint)b + 8);
        ppe((ATL.bg*)((nint)a + 12), (ATL.bg*)((nint)b + 12));
        ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
        return a;
    }

    internal static unsafe CPhonemeSetLEP4* CPhonemeSetLEP4_Assign(CPhonemeSetLEP4* a, CPhonemeSetLEP4* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(ushort*)((nint)a + 8) = *(ushort*)((nint)b + 8);
        ppe((ATL.bg*)((nint)a + 12), (ATL.bg*)((nint)b + 12));
        ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
        return a;
    }

    /// <summary>
    /// Runs pqr, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CPhonemeSetLEP4_DeletingDestructor(CPhonemeSetLEP4* a, uint b) {
        pqr(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }

    internal static unsafe CPhonemeSetLCP* CPhonemeSetLCP_Assign(CPhonemeSetLCP* a, CPhonemeSetLCP* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(ushort*)((nint)a + 8) = *(ushort*)((nint)b + 8);
        ppe((ATL.bg*)((nint)a + 12), (ATL.bg*)((nint)b + 12));
        ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
        return a;
    }

    /// <summary>
    /// Copies only the int at 4 and the 2-byte value at 8. Nothing at 12 or 16 is touched, and
    /// CPhonemeSetPinyin_Assign does the same.
    /// </summary>
    internal static unsafe CPhonemeSetBPMF* CPhonemeSetBPMF_Assign(CPhonemeSetBPMF* a, CPhonemeSetBPMF* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(ushort*)((nint)a + 8) = *(ushort*)((nint)b + 8);
        return a;
    }

    internal static unsafe CPhonemeSetPinyin* CPhonemeSetPinyin_Assign(CPhonemeSetPinyin* a, CPhonemeSetPinyin* b) {
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        *(ushort*)((nint)a + 8) = *(ushort*)((nint)b + 8);
        return a;
    }

    /// <summary>
    /// Sets up the single member at offset 0 through ppg. CAccent_GetName returns that same
    /// address.
    /// </summary>
    internal static unsafe CAccent* CAccent_Construct(CAccent* a) {
        ppg((ATL.bg*)a);
        return a;
    }

    /// <summary>
    /// The CAccent is one string at offset 0, so it is released the same way CTeacherDB releases
    /// its string in CTeacherDB_Destruct.
    /// </summary>
    internal static unsafe void CAccent_Destruct(CAccent* a) {
        ppn((ATL.bg*)a);
    }

    internal static unsafe ATL.bg* CAccent_GetName(CAccent* a) {
        return (ATL.bg*)a;
    }

    /// <summary>
    /// Stores Name into the member at offset 0 through ppe, the same call CTeacher's setters use.
    /// </summary>
    internal static unsafe void CAccent_SetName(CAccent* a, sbyte* Name) {
        ppe((ATL.bg*)a, Name);
    }

    /// <summary>
    /// ((ulong)b + 4) - 4 comes back to b: for example, b at 5000 gives 5004 and then 5000. So this
    /// call is ppg(a, b), which builds a's member from b's.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CAccent* CAccent_Construct(CAccent* a, CAccent* b) {
        ppg((ATL.bg*)a, (ATL.bg*)((nint)((ulong)b + 4) - 4));
        return a;
    }

    /// <summary>
    /// Assignment goes through ppe on the member at offset 0, whereas the copy construct builds it
    /// through ppg.
    /// </summary>
    internal static unsafe CAccent* CAccent_Assign(CAccent* a, CAccent* b) {
        ppe((ATL.bg*)a, (ATL.bg*)b);
        return a;
    }

    /// <summary>
    /// CTeacher keeps its members at fixed offsets: tid 0, name 4, year 8 (int), gender 12 (int),
    /// URL 16, notes 20, place 24, and an accent pointer at 28. The getters return addresses inside
    /// a, valid only while a is.
    /// </summary>
    internal static unsafe ATL.bg* CTeacher_GetTid(CTeacher* a) {
        return (ATL.bg*)a;
    }

    internal static unsafe ATL.bg* CTeacher_GetName(CTeacher* a) {
        return (ATL.bg*)((nint)a + 4);
    }

    /// <summary>
    /// The int at 12 is cast to GenderType as it is, so a number with no matching member comes back
    /// unchanged.
    /// </summary>
    internal static unsafe GenderType CTeacher_GetGender(CTeacher* a) {
        return (GenderType)(*(int*)((nint)a + 12));
    }

    /// <summary>
    /// Turns the stored int back into a pointer. The CAccent is not owned or copied, and a zero
    /// slot gives null.
    /// </summary>
    internal static unsafe CAccent* CTeacher_GetAccent(CTeacher* a) {
        return (CAccent*)*(int*)((nint)a + 28);
    }

    internal static unsafe int CTeacher_GetYear(CTeacher* a) {
        return *(int*)((nint)a + 8);
    }

    internal static unsafe ATL.bg* CTeacher_GetURL(CTeacher* a) {
        return (ATL.bg*)((nint)a + 16);
    }

    internal static unsafe ATL.bg* CTeacher_GetNotes(CTeacher* a) {
        return (ATL.bg*)((nint)a + 20);
    }

    internal static unsafe ATL.bg* CTeacher_GetPlace(CTeacher* a) {
        return (ATL.bg*)((nint)a + 24);
    }

    /// <summary>
    /// The tid is stored through ppe first, and pps then runs on the stored member. Whatever pps
    /// does therefore affects a's field, not strTid.
    /// </summary>
    internal static unsafe void CTeacher_SetTid(CTeacher* a, ATL.bg* strTid) {
        ppe((ATL.bg*)a, strTid);
        pps((ATL.bg*)a);
    }

    internal static unsafe void CTeacher_SetName(CTeacher* a, sbyte* NewName) {
        ppe((ATL.bg*)((nint)a + 4), NewName);
    }

    internal static unsafe void CTeacher_SetGender(CTeacher* a, GenderType NewGender) {
        *(int*)((nint)a + 12) = (int)NewGender;
    }

    /// <summary>
    /// Keeps only the address of NewAccent. The caller must keep that CAccent alive as long as a
    /// may return it.
    /// </summary>
    internal static unsafe void CTeacher_SetAccent(CTeacher* a, CAccent* NewAccent) {
        *(int*)((nint)a + 28) = (int)NewAccent;
    }

    internal static unsafe void CTeacher_SetYear(CTeacher* a, int Year) {
        *(int*)((nint)a + 8) = Year;
    }

    internal static unsafe void CTeacher_SetURL(CTeacher* a, sbyte* NewURL) {
        ppe((ATL.bg*)((nint)a + 16), NewURL);
    }

    internal static unsafe void CTeacher_SetNotes(CTeacher* a, sbyte* NewNotes) {
        ppe((ATL.bg*)((nint)a + 20), NewNotes);
    }

    internal static unsafe void CTeacher_SetPlace(CTeacher* a, sbyte* NewPlace) {
        ppe((ATL.bg*)((nint)a + 24), NewPlace);
    }

    /// <summary>
    /// Copies every member from 0 to 31 in offset order. The five members at 0, 4, 16, 20 and 24 go
    /// through ppe, and the year, gender and accent slots are copied as ints. The accent is copied
    /// as an address, so a and b end up sharing one CAccent. Unlike CTeacher_SetTid, this does not
    /// run pps on the tid.
    /// </summary>
    internal static unsafe CTeacher* CTeacher_Assign(CTeacher* a, CTeacher* b) {
        ppe((ATL.bg*)a, (ATL.bg*)b);
        ppe((ATL.bg*)((nint)a + 4), (ATL.bg*)((nint)b + 4));
        *(int*)((nint)a + 8) = *(int*)((nint)b + 8);
        *(int*)((nint)a + 12) = *(int*)((nint)b + 12);
        ppe((ATL.bg*)((nint)a + 16), (ATL.bg*)((nint)b + 16));
        ppe((ATL.bg*)((nint)a + 20), (ATL.bg*)((nint)b + 20));
        ppe((ATL.bg*)((nint)a + 24), (ATL.bg*)((nint)b + 24));
        *(int*)((nint)a + 28) = *(int*)((nint)b + 28);
        return a;
    }

    /// <summary>
    /// Releases only the member at offset 0, through ppn. The count at offset 4 keeps its value.
    /// </summary>
    internal static unsafe void CTeacherDB_Destruct(CTeacherDB* a) {
        ppn((ATL.bg*)a);
    }

    /// <summary>
    /// Empty means the count at offset 4 is zero; the member at offset 0 is not checked.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CTeacherDB_IsEmpty(CTeacherDB* a) {
        return *(int*)((nint)a + 4) == 0;
    }

    internal static unsafe ATL.bg* iqb(CTeacherDB* a) {
        return (ATL.bg*)a;
    }

    /// <summary>
    /// The int count is reinterpreted as unsigned, so a stored -1 comes back as 4294967295.
    /// </summary>
    internal static unsafe uint CTeacherDB_GetCount(CTeacherDB* a) {
        return (uint)(*(int*)((nint)a + 4));
    }

    /// <summary>
    /// Copies the member at 0 through ppe and the count at 4 as an int. The count is taken from b
    /// as it is, not recomputed from the copied member.
    /// </summary>
    internal static unsafe CTeacherDB* CTeacherDB_Assign(CTeacherDB* a, CTeacherDB* b) {
        ppe((ATL.bg*)a, (ATL.bg*)b);
        *(int*)((nint)a + 4) = *(int*)((nint)b + 4);
        return a;
    }

    internal static unsafe CLogProbRatioGraderJP* CLogProbRatioGraderJP_Assign(CLogProbRatioGraderJP* a, CLogProbRatioGraderJP* b) {
        return a;
    }

    /// <summary>
    /// Runs pqq, then deletes only when bit 0 of b is set.
    /// </summary>
    internal static unsafe void* CLogProbRatioGraderJP_DeletingDestructor(CLogProbRatioGraderJP* a, uint b) {
        pqq(a);
        if ((b & 1U) != 0U) {
            delete(a);
        }
        return a;
    }
}
