unsafe partial class Module1
{
    /// <summary>
    /// Copies bytes 8 through 2491 from source into target in four runs and returns target. The
    /// first 8 bytes of target are not written. Each run's bounds follow the types stored there, so
    /// every int and double moves whole. The run ends must stay in step with the layout:
    /// CPronunciationGraderJP places this part at +16 and a CMoments at +2520, beyond the 2492
    /// bytes copied here.
    /// </summary>
    internal static unsafe CFormantGraderJP* CFormantGraderJP_Assign(CFormantGraderJP* target, CFormantGraderJP* source)
    {
        byte* targetBytes = (byte*)target;
        byte* sourceBytes = (byte*)source;

        // Forty single bytes, offsets 8 to 47.
        for (int offset = 8; offset < /*0x30*/48; offset++)
        {
            targetBytes[offset] = sourceBytes[offset];
        }
        // 280 ints, offsets 48 to 1167, stepping 4 so each int is copied as one unit.
        for (int offset = /*0x30*/48; offset < /*0x490*/1168; offset += 4)
        {
            *(int*)(targetBytes + offset) = *(int*)(sourceBytes + offset);
        }
        // 160 doubles, offsets 1168 to 2447: (2448 − 1168) / 8 = 160.
        for (int offset = /*0x490*/1168; offset < /*0x990*/2448; offset += 8)
        {
            *(double*)(targetBytes + offset) = *(double*)(sourceBytes + offset);
        }
        // Another forty bytes, offsets 2448 to 2487. The int at 2488 that follows ends the copy at
        // byte 2491.
        for (int offset = /*0x990*/2448; offset < /*0x9b8*/2488; offset++)
        {
            targetBytes[offset] = sourceBytes[offset];
        }
        *(int*)(targetBytes + /*0x9b8*/2488) = *(int*)(sourceBytes + /*0x9b8*/2488);
        return target;
    }

    /// <summary>
    /// pqp runs on grader in every case, and the storage is freed only when bit 0 of flags is set.
    /// For example, flags 1 frees it, while flags 0 leaves the memory with the caller. The same
    /// pointer is returned either way, so after a call with bit 0 set it refers to freed memory.
    /// </summary>
    internal static unsafe void* CFormantGraderJP_DeletingDestructor(CFormantGraderJP* grader, uint flags)
    {
        pqp(grader);
        if ((flags & 1) != 0)
        {
            delete(grader);
        }
        return grader;
    }

    /// <summary>
    /// Copies nothing: source is not read and target comes back unchanged.
    /// </summary>
    internal static unsafe CPhStateDurationGraderJP* CPhStateDurationGraderJP_Assign(CPhStateDurationGraderJP* target, CPhStateDurationGraderJP* source)
    {
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pqo as the first step.
    /// </summary>
    internal static unsafe void* CPhStateDurationGraderJP_DeletingDestructor(CPhStateDurationGraderJP* grader, uint flags)
    {
        pqo(grader);
        if ((flags & 1) != 0)
        {
            delete(grader);
        }
        return grader;
    }

    /// <summary>
    /// Returns an address inside grader rather than a separate object, so the result is usable only
    /// while grader itself is.
    /// </summary>
    internal static unsafe CFormantGraderJP* CPronunciationGraderJP_GetFormantGrader(CPronunciationGraderJP* grader)
    {
        return (CFormantGraderJP*)((nint)grader + /*0x10*/16);
    }

    /// <summary>
    /// The formant part sits at +16, the same address CPronunciationGraderJP_GetFormantGrader
    /// returns, and the CMoments at +2520. Only these two parts are copied.
    /// </summary>
    internal static unsafe CPronunciationGraderJP* CPronunciationGraderJP_Assign(CPronunciationGraderJP* target, CPronunciationGraderJP* source)
    {
        CFormantGraderJP_Assign((CFormantGraderJP*)((nint)target + /*0x10*/16), (CFormantGraderJP*)((nint)source + /*0x10*/16));
        // imd receives the CMoments addresses of both objects. The first 16 bytes and the gap
        // between the formant part and the CMoments are left as they are in target.
        imd((CMoments*)((nint)target + /*0x9d8*/2520), (CMoments*)((nint)source + /*0x9d8*/2520));
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pqn.
    /// </summary>
    internal static unsafe void* CPronunciationGraderJP_DeletingDestructor(CPronunciationGraderJP* grader, uint flags)
    {
        pqn(grader);
        if ((flags & 1) != 0)
        {
            delete(grader);
        }
        return grader;
    }

    /// <summary>
    /// Reads the double at +8, the first of the four that CGraderJP_Assign copies. iqx, iqy and iqw
    /// below read the ones at +16, +24 and +32.
    /// </summary>
    internal static unsafe double iqv(CGraderJP* grader)
    {
        return *(double*)((nint)grader + /*8*/0x8);
    }

    internal static unsafe double iqw(CGraderJP* grader)
    {
        return *(double*)((nint)grader + /*0x20*/32);
    }

    internal static unsafe double iqx(CGraderJP* grader)
    {
        return *(double*)((nint)grader + /*0x10*/16);
    }

    internal static unsafe double iqy(CGraderJP* grader)
    {
        return *(double*)((nint)grader + /*0x18*/24);
    }

    /// <summary>
    /// Copies the four doubles at 8–32, then the CPronunciationGraderJP at +40 the same way
    /// CPronunciationGraderJP_Assign does, then the pitch grader at +19008 and the timing grader at +19104.
    /// </summary>
    internal static unsafe CGraderJP* CGraderJP_Assign(CGraderJP* target, CGraderJP* source)
    {
        *(double*)((nint)target + /*8*/0x8) = *(double*)((nint)source + /*8*/0x8);
        *(double*)((nint)target + /*0x10*/16) = *(double*)((nint)source + /*0x10*/16);
        *(double*)((nint)target + /*0x18*/24) = *(double*)((nint)source + /*0x18*/24);
        *(double*)((nint)target + /*0x20*/32) = *(double*)((nint)source + /*0x20*/32);
        CPronunciationGraderJP* targetPronunciation;
        CPronunciationGraderJP* sourcePronunciation;

        // The pronunciation part starts at +40, so its formant part is at +56 and its CMoments at
        // +2560 of the CGraderJP.
        sourcePronunciation = (CPronunciationGraderJP*)((nint)source + /*0x28*/40);
        targetPronunciation = (CPronunciationGraderJP*)((nint)target + /*0x28*/40);
        CFormantGraderJP_Assign((CFormantGraderJP*)((nint)targetPronunciation + /*0x10*/16), (CFormantGraderJP*)((nint)sourcePronunciation + /*0x10*/16));
        imd((CMoments*)((nint)targetPronunciation + /*0x9d8*/2520), (CMoments*)((nint)sourcePronunciation + /*0x9d8*/2520));
        // The pitch and timing parts are 96 bytes apart. Each is copied by its own assign routine,
        // so their inner layouts are handled there rather than here.
        CPitchGrader_Assign((CPitchGrader*)((nint)target + /*0x4a40*/19008), (CPitchGrader*)((nint)source + /*0x4a40*/19008));
        CTimingGrader_Assign((CTimingGrader*)((nint)target + /*0x4aa0*/19104), (CTimingGrader*)((nint)source + /*0x4aa0*/19104));
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pqm.
    /// </summary>
    internal static unsafe void* CGraderJP_DeletingDestructor(CGraderJP* grader, uint flags)
    {
        pqm(grader);
        if ((flags & 1) != 0)
        {
            delete(grader);
        }
        return grader;
    }

    /// <summary>
    /// Reads the int at +4, the first of the two words that CFilter_Assign copies.
    /// </summary>
    internal static unsafe int ird(CFilter* filter)
    {
        return *(int*)((nint)filter + /*4*/0x4);
    }

    /// <summary>
    /// The filter address is kept as a 32-bit int at +8 and is turned back into a pointer here, so
    /// this slot holds a 4-byte address.
    /// </summary>
    internal static unsafe FILTER* CFilter_GetFilter(CFilter* filter)
    {
        return (FILTER*)*(int*)((nint)filter + /*8*/0x8);
    }

    /// <summary>
    /// Copies only the words at +4 and +8. The first 4 bytes of target keep whatever they held.
    /// </summary>
    internal static unsafe CFilter* CFilter_Assign(CFilter* target, CFilter* source)
    {
        *(int*)((nint)target + /*4*/0x4) = *(int*)((nint)source + /*4*/0x4);
        *(int*)((nint)target + /*8*/0x8) = *(int*)((nint)source + /*8*/0x8);
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pql.
    /// </summary>
    internal static unsafe void* CFilter_DeletingDestructor(CFilter* filter, uint flags)
    {
        pql(filter);
        if ((flags & 1) != 0)
        {
            delete(filter);
        }
        return filter;
    }

    /// <summary>
    /// Reads the double at +16, the same field that CEnhance_Assign copies.
    /// </summary>
    internal static unsafe double irj(CEnhance* enhance)
    {
        return *(double*)((nint)enhance + /*0x10*/16);
    }

    /// <summary>
    /// Copies the int at +8 and the double at +16. Bytes 0 to 7 and 12 to 15 of target are not
    /// written.
    /// </summary>
    internal static unsafe CEnhance* CEnhance_Assign(CEnhance* target, CEnhance* source)
    {
        *(int*)((nint)target + /*8*/0x8) = *(int*)((nint)source + /*8*/0x8);
        *(double*)((nint)target + /*0x10*/16) = *(double*)((nint)source + /*0x10*/16);
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pqk.
    /// </summary>
    internal static unsafe void* CEnhance_DeletingDestructor(CEnhance* enhance, uint flags)
    {
        pqk(enhance);
        if ((flags & 1) != 0)
        {
            delete(enhance);
        }
        return enhance;
    }

    /// <summary>
    /// Copies the double at +8 and the int at +16. Bytes before +8 in target are left alone.
    /// </summary>
    internal static unsafe CVolScale* CVolScale_Assign(CVolScale* target, CVolScale* source)
    {
        *(double*)((nint)target + /*8*/0x8) = *(double*)((nint)source + /*8*/0x8);
        *(int*)((nint)target + /*0x10*/16) = *(int*)((nint)source + /*0x10*/16);
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pqj.
    /// </summary>
    internal static unsafe void* CVolScale_DeletingDestructor(CVolScale* scale, uint flags)
    {
        pqj(scale);
        if ((flags & 1) != 0)
        {
            delete(scale);
        }
        return scale;
    }

    /// <summary>
    /// Copies nothing: source is not read and target is returned as is.
    /// </summary>
    internal static unsafe CDiagnosis* CDiagnosis_Assign(CDiagnosis* target, CDiagnosis* source)
    {
        return target;
    }

    /// <summary>
    /// Same pattern as CFormantGraderJP_DeletingDestructor, with pqi.
    /// </summary>
    internal static unsafe void* CDiagnosis_DeletingDestructor(CDiagnosis* diagnosis, uint flags)
    {
        pqi(diagnosis);
        if ((flags & 1) != 0)
        {
            delete(diagnosis);
        }
        return diagnosis;
    }

    /// <summary>
    /// Reads the int at +156. Each getter below reads one endpointer field at a fixed offset: ints
    /// at +156, +136, +120, +68 and +72, and floats between +4 and +52. None of them writes.
    /// </summary>
    internal static unsafe int irw(endpointer* endpoint)
    {
        return *(int*)((nint)endpoint + /*0x9c*/156);
    }

    internal static unsafe float irx(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x2c*/44);
    }

    internal static unsafe int iry(endpointer* endpoint)
    {
        return *(int*)((nint)endpoint + /*0x88*/136);
    }

    internal static unsafe int irz(endpointer* endpoint)
    {
        return *(int*)((nint)endpoint + /*0x78*/120);
    }

    internal static unsafe float isa(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0xc*/12);
    }

    internal static unsafe float isb(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x18*/24);
    }

    internal static unsafe float isc(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x14*/20);
    }

    internal static unsafe float isd(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*4*/0x4);
    }

    internal static unsafe float ise(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x28*/40);
    }

    internal static unsafe float isf(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x10*/16);
    }

    internal static unsafe float isg(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*8*/0x8);
    }

    internal static unsafe int ish(endpointer* endpoint)
    {
        return *(int*)((nint)endpoint + /*0x44*/68);
    }

    internal static unsafe int isi(endpointer* endpoint)
    {
        return *(int*)((nint)endpoint + /*0x48*/72);
    }

    internal static unsafe float isj(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x30*/48);
    }

    internal static unsafe float isk(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x34*/52);
    }

    /// <summary>
    /// Multiplies the floats at +52 and +48, the values that isk and isj return. For example, isk
    /// 2.0 and isj 0.5 give 1.0. Being float arithmetic, the product can round, or reach infinity
    /// for very large inputs.
    /// </summary>
    internal static unsafe float isl(endpointer* endpoint)
    {
        return *(float*)((nint)endpoint + /*0x34*/52) * *(float*)((nint)endpoint + /*0x30*/48);
    }

    /// <summary>
    /// Pointers go into 32-bit int slots spaced 4 bytes apart: Sender at 904, then Intensity 908,
    /// Timing 912, Pitch 916, Pronunciation 920 and All 924. CFlashHandler writes these same slots
    /// through its embedded copy at +16.
    /// </summary>
    internal static unsafe void CSendScoresFunc_SetSender(CSendScoresFunc* func, CFlashSender* Sender)
    {
        *(int*)((nint)func + /*0x388*/904) = (int)Sender;
    }

    internal static unsafe void CSendScoresFunc_SetStaticAll(CSendScoresFunc* func, CLCStatic* pstaticAll)
    {
        *(int*)((nint)func + /*0x39c*/924) = (int)pstaticAll;
    }

    internal static unsafe void CSendScoresFunc_SetStaticPronunciation(CSendScoresFunc* func, CLCStatic* pstaticPronunciation)
    {
        *(int*)((nint)func + /*0x398*/920) = (int)pstaticPronunciation;
    }

    internal static unsafe void CSendScoresFunc_SetStaticPitch(CSendScoresFunc* func, CLCStatic* pstaticPitch)
    {
        *(int*)((nint)func + /*0x394*/916) = (int)pstaticPitch;
    }

    internal static unsafe void CSendScoresFunc_SetStaticTiming(CSendScoresFunc* func, CLCStatic* pstaticTiming)
    {
        *(int*)((nint)func + /*0x390*/912) = (int)pstaticTiming;
    }

    internal static unsafe void CSendScoresFunc_SetStaticIntensity(CSendScoresFunc* func, CLCStatic* pstaticIntensity)
    {
        *(int*)((nint)func + /*0x38c*/908) = (int)pstaticIntensity;
    }

    /// <summary>
    /// Reads the int at +956, three bytes past the debug flag at +953.
    /// </summary>
    internal static unsafe int isw(CSendScoresFunc* func)
    {
        return *(int*)((nint)func + /*0x3bc*/956);
    }

    /// <summary>
    /// MarshalAs U1 makes bDBug cross the native boundary as a single byte, matching the one-byte
    /// slot at +953.
    /// </summary>
    internal static unsafe void CSendScoresFunc_SetDebug(CSendScoresFunc* func, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDBug)
    {
        *(bool*)((nint)func + /*0x3b9*/953) = bDBug;
    }

    /// <summary>
    /// This flag is at +4, apart from the pointer slots near 904. CFlashHandler_SetSaveUserWav
    /// reaches the same byte as its own +20.
    /// </summary>
    internal static unsafe void CSendScoresFunc_SetSaveUserWav(CSendScoresFunc* func, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSaveUserWav)
    {
        *(bool*)((nint)func + 0x4) = bSaveUserWav;
    }

    /// <summary>
    /// The handler's collaborators sit in consecutive 32-bit slots: dictionary +1648, phoneme DB
    /// +1652, sender +1656, owv pool +1660, candidate set +1664 and progress +1668. Each setter
    /// stores the pointer as given, and nothing here checks it for null.
    /// </summary>
    internal static unsafe void CFlashHandler_SetDictionary(CFlashHandler* handler, CDictionary* Dict)
    {
        *(int*)((nint)handler + /*0x670*/1648) = (int)Dict;
    }

    internal static unsafe void CFlashHandler_SetPhonemeDB(CFlashHandler* handler, CPhonemeDB* Phon)
    {
        *(int*)((nint)handler + /*0x674*/1652) = (int)Phon;
    }

    /// <summary>
    /// FileM at +8 and WebM at +12 come just before the embedded CSendScoresFunc, which starts at
    /// +16.
    /// </summary>
    internal static unsafe void CFlashHandler_SetFileManager(CFlashHandler* handler, CFileManager* FileM)
    {
        *(int*)((nint)handler + /*8*/0x8) = (int)FileM;
    }

    internal static unsafe void CFlashHandler_SetWebManager(CFlashHandler* handler, CWebManager* WebM)
    {
        *(int*)((nint)handler + /*0xc*/12) = (int)WebM;
    }

    /// <summary>
    /// Sender is stored twice: at 1656 for the handler, and at 920, which is the slot
    /// CSendScoresFunc_SetSender writes on the embedded CSendScoresFunc (16 + 904). This setter
    /// keeps both in step.
    /// </summary>
    internal static unsafe void CFlashHandler_SetSender(CFlashHandler* handler, CFlashSender* Sender)
    {
        *(int*)((nint)handler + /*0x678*/1656) = (int)Sender;
        *(int*)((nint)handler + /*0x398*/920) = (int)Sender;
    }

    internal static unsafe void CFlashHandler_SetOwvPool(CFlashHandler* handler, CFlashOwvPool* OwvPool)
    {
        *(int*)((nint)handler + /*0x67c*/1660) = (int)OwvPool;
    }

    internal static unsafe void CFlashHandler_SetCandidateSet(CFlashHandler* handler, CFlashRCSet* CandidateSet)
    {
        *(int*)((nint)handler + /*0x680*/1664) = (int)CandidateSet;
    }

    /// <summary>
    /// The progress slot at +1668 closes the run of collaborator pointers that begins at +1648.
    /// </summary>
    internal static unsafe void CFlashHandler_SetFlashRecProgress(CFlashHandler* handler, CFlashRecProgress* FlashRecProgress)
    {
        *(int*)((nint)handler + /*0x684*/1668) = (int)FlashRecProgress;
    }

    /// <summary>
    /// Writes the slot CSendScoresFunc_SetStaticAll writes on the embedded CSendScoresFunc (940 =
    /// 16 + 924). The Pronunciation, Pitch, Timing and Intensity setters below likewise match
    /// those of CSendScoresFunc (936, 932, 928, 924).
    /// </summary>
    internal static unsafe void CFlashHandler_SetStaticAll(CFlashHandler* handler, CLCStatic* pstaticAll)
    {
        *(int*)((nint)handler + /*0x3ac*/940) = (int)pstaticAll;
    }

    internal static unsafe void CFlashHandler_SetStaticPronunciation(CFlashHandler* handler, CLCStatic* pstaticPronunciation)
    {
        *(int*)((nint)handler + /*0x3a8*/936) = (int)pstaticPronunciation;
    }

    internal static unsafe void CFlashHandler_SetStaticPitch(CFlashHandler* handler, CLCStatic* pstaticPitch)
    {
        *(int*)((nint)handler + /*0x3a4*/932) = (int)pstaticPitch;
    }

    internal static unsafe void CFlashHandler_SetStaticTiming(CFlashHandler* handler, CLCStatic* pstaticTiming)
    {
        *(int*)((nint)handler + /*0x3a0*/928) = (int)pstaticTiming;
    }

    internal static unsafe void CFlashHandler_SetStaticIntensity(CFlashHandler* handler, CLCStatic* pstaticIntensity)
    {
        *(int*)((nint)handler + /*0x39c*/924) = (int)pstaticIntensity;
    }

    internal static unsafe void CFlashHandler_SetStatics(CFlashHandler* handler, CLCStatic* pstaticAll, CLCStatic* pstaticPronunciation, CLCStatic* pstaticPitch, CLCStatic* pstaticTiming, CLCStatic* pstaticIntensity)
    {
        // Hands the embedded CSendScoresFunc at +16 to lbp with all five statics. The single
        // setters above write slots of that same embedded object directly.
        lbp((CSendScoresFunc*)((nint)handler + /*0x10*/16), pstaticAll, pstaticPronunciation, pstaticPitch, pstaticTiming, pstaticIntensity);
    }

    internal static unsafe void CFlashHandler_SetButtons(CFlashHandler* handler, CButton* pbtnAll, CButton* pbtnPronunciation, CButton* pbtnPitch, CButton* pbtnTiming, CButton* pbtnIntensity)
    {
        // Passes the same embedded object at +16 to lbq, together with the five buttons in the
        // same order as the statics.
        lbq((CSendScoresFunc*)((nint)handler + /*0x10*/16), pbtnAll, pbtnPronunciation, pbtnPitch, pbtnTiming, pbtnIntensity);
    }

    /// <summary>
    /// The auto-record byte is at +1612. CFlashHandler_SetAverageValue writes the int at +1616 just
    /// after it.
    /// </summary>
    internal static unsafe void CFlashHandler_SetAutoRec(CFlashHandler* handler, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bAutoRec)
    {
        *(bool*)((nint)handler + /*0x64c*/1612) = bAutoRec;
    }

    /// <summary>
    /// The three real-time helpers occupy consecutive slots at +1516, +1520 and +1524.
    /// </summary>
    internal static unsafe void CFlashHandler_SetRTEndPointDetection(CFlashHandler* handler, CRTEndPointDetection* pRTEP)
    {
        *(int*)((nint)handler + /*0x5ec*/1516) = (int)pRTEP;
    }

    internal static unsafe void CFlashHandler_SetRTMultiUttAlignment(CFlashHandler* handler, CRTMultiUttAlignment* pRTMUA)
    {
        *(int*)((nint)handler + /*0x5f0*/1520) = (int)pRTMUA;
    }

    internal static unsafe void CFlashHandler_SetAutoRecordingAlignment(CFlashHandler* handler, CAutoRecordingAlignment* pAutoRecordingAlignment)
    {
        *(int*)((nint)handler + /*0x5f4*/1524) = (int)pAutoRecordingAlignment;
    }

    /// <summary>
    /// Reads the int at +972, which is +956 of the embedded CSendScoresFunc, the same word that isw
    /// reads.
    /// </summary>
    internal static unsafe int itt(CFlashHandler* handler)
    {
        return *(int*)((nint)handler + /*0x3cc*/972);
    }

    /// <summary>
    /// Sets the flag both at 969, which is the slot CSendScoresFunc_SetDebug writes on the
    /// embedded CSendScoresFunc (16 + 953), and at 1554.
    /// </summary>
    internal static unsafe void CFlashHandler_SetDebug(CFlashHandler* handler, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDBug)
    {
        *(bool*)((nint)handler + /*0x3c9*/969) = bDBug;
        *(bool*)((nint)handler + /*0x60a*/1546 + 0x8) = bDBug;
    }

    /// <summary>
    /// Stores list at +1180 and sets the byte at +1736 to 1. The second write happens on every
    /// call, even when list is null.
    /// </summary>
    internal static unsafe void CFlashHandler_SetListBox(CFlashHandler* handler, CListBox* list)
    {
        *(int*)((nint)handler + /*0x49c*/1180) = (int)list;
        *(sbyte*)((nint)handler + /*0x6b8*/1720 + 0x10) = 1;
    }

    /// <summary>
    /// The value is stored as given, with no range check.
    /// </summary>
    internal static unsafe void CFlashHandler_SetAverageValue(CFlashHandler* handler, int nAverageValue)
    {
        *(int*)((nint)handler + /*0x650*/1616) = nAverageValue;
    }

    /// <summary>
    /// The language option slot at +1184 sits right after the list box slot at +1180.
    /// </summary>
    internal static unsafe void CFlashHandler_SetLanguageOption(CFlashHandler* handler, CLanguageOption* LanguageOption)
    {
        *(int*)((nint)handler + /*0x4a0*/1184) = (int)LanguageOption;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool iuc(CFlashHandler* handler)
    {
        // Reads the byte at +1552, two bytes before the second debug flag at +1554 that
        // CFlashHandler_SetDebug writes.
        return *(bool*)((nint)handler + /*0x60a*/1546 + 0x6);
    }

    internal static unsafe void CFlashHandler_SetFlashQue(CFlashHandler* handler, CFlashQue* pFlashQue)
    {
        *(int*)((nint)handler + /*0x5cc*/1484) = (int)pFlashQue;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool iue(CFlashHandler* handler)
    {
        int isSet;
        // The result is true exactly when the int at +1688 is nonzero; the isSet steps amount to
        // that one comparison.
        if (*(int*)((nint)handler + /*0x698*/1688) == 0)
        {
            isSet = 0;
        }
        else
        {
            isSet = 1;
        }
        return isSet != 0;
    }

    /// <summary>
    /// Sets the flag at 1248 and at 20, which is the slot CSendScoresFunc_SetSaveUserWav writes
    /// on the embedded CSendScoresFunc (16 + 4).
    /// </summary>
    internal static unsafe void CFlashHandler_SetSaveUserWav(CFlashHandler* handler, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSaveUserWav)
    {
        *(bool*)((nint)handler + /*0x4e0*/1248) = bSaveUserWav;
        *(bool*)((nint)handler + /*0x14*/20) = bSaveUserWav;
    }

    /// <summary>
    /// iug, iuh and iui read the consecutive ints at +1636, +1640 and +1644.
    /// </summary>
    internal static unsafe int iug(CFlashHandler* handler)
    {
        return *(int*)((nint)handler + /*0x664*/1636);
    }

    internal static unsafe int iuh(CFlashHandler* handler)
    {
        return *(int*)((nint)handler + /*0x668*/1640);
    }

    internal static unsafe int iui(CFlashHandler* handler)
    {
        return *(int*)((nint)handler + /*0x66c*/1644);
    }

    /// <summary>
    /// Reads the byte at +1632, just before the three ints read above.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool iuj(CFlashHandler* handler)
    {
        return *(bool*)((nint)handler + /*0x660*/1632);
    }

    /// <summary>
    /// Reads the CBelviniaApp pointer from the word at +4 of the MFC module state, then the dialog
    /// pointer from +824 of it. Returns null when no application pointer is set.
    /// </summary>
    internal static unsafe CBelviniaDlg* GetBelviniaDlg()
    {
        CBelviniaApp* cMimirapp;

        cMimirapp = (CBelviniaApp*)*(int*)((nint)AfxGetModuleState() + 4);
        if (cMimirapp != null)
        {
            // The stored dialog pointer is returned as is, so the result can still be null when an
            // application pointer exists but no dialog is set.
            return (CBelviniaDlg*)*(int*)((nint)cMimirapp + /*0x338*/824);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// DDX_Control ties the dialog control with ID 1048 to the window member at +164 during MFC
    /// data exchange, so that member is attached before other code uses it.
    /// </summary>
    internal static unsafe void CAllDlg_DoDataExchange(CAllDlg* dialog, CDataExchange* pDX)
    {
        DDX_Control(pDX, /*0x418*/1048, (CWnd*)((nint)dialog + /*0xa4*/164));
    }

    /// <summary>
    /// Returns whatever iup returns; dialog is not read.
    /// </summary>
    internal static unsafe AFX_MSGMAP* CAllDlg_GetMessageMap(CAllDlg* dialog)
    {
        return iup();
    }

    /// <summary>
    /// Passes the click straight to the CLCBmpDialog handler, with flags and point unchanged.
    /// </summary>
    internal static unsafe void ius(CAllDlg* dialog, uint nFlags, CPoint point)
    {
        CLCBmpDialog_OnLButtonDown((CLCBmpDialog*)dialog, nFlags, point);
    }

    /// <summary>
    /// PlaySoundA with a null sound and flag 1 (SND_ASYNC) stops any waveform sound that is
    /// playing, and then pqd runs on the dialog. iuu below does exactly the same.
    /// </summary>
    internal static unsafe void iut(CAllDlg* dialog)
    {
        PlaySoundA(null, null, 0x1);
        pqd((CDialog*)dialog);
    }

    internal static unsafe void iuu(CAllDlg* dialog)
    {
        PlaySoundA(null, null, 0x1);
        pqd((CDialog*)dialog);
    }

    /// <summary>
    /// Empty body; iuw below is empty too.
    /// </summary>
    internal static unsafe void iuv(CAllDlg* dialog)
    {
    }

    internal static unsafe void iuw(CAllDlg* dialog)
    {
    }

    /// <summary>
    /// pow runs on three GDI object members in the order +456, +448, +464, which is not their
    /// address order.
    /// </summary>
    internal static unsafe void iuz(CAllDlg* dialog)
    {
        pow((CGdiObject*)((nint)dialog + /*0x1c8*/456));
        pow((CGdiObject*)((nint)dialog + /*0x1c0*/448));
        pow((CGdiObject*)((nint)dialog + /*0x1d0*/464));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bg_Equals(ATL.bg* str1, sbyte* psz2)
    {
        return pqa(str1, psz2) == 0;
    }

    /// <summary>
    /// Copies _Right's 12-byte elements into vector along one of three paths chosen by size:
    /// overwrite in place, overwrite and then append into spare capacity, or free and reallocate.
    /// Offset +12 holds the start, +16 the end and +20 the end of capacity.
    /// </summary>
    internal static unsafe std.ez* Vector_Assign(
        std.ez* vector,
        std.ez* _Right
        )
    {
        int capacity;
        int count;
        int start;
        int rightCount;
        int rightStart;
        int rightEnd;
        // Assigning a vector to itself skips all work, so no buffer is freed while it is also
        // being read.
        if ((nint)vector != (nint)_Right)
        {
            rightEnd = *(int*)((nint)_Right + 16);
            rightStart = *(int*)((nint)_Right + 12);
            // For example, rightEnd − rightStart = 36 gives 3 elements.
            rightCount = (rightEnd - rightStart) / 12;
            if (rightCount == 0)
            {
                // An empty source is handled by iwc with vector alone, and nothing is copied.
                iwc(vector);
            }
            else
            {
                start = *(int*)((nint)vector + 12);
                count = (*(int*)((nint)vector + 16) - start) / 12;
                // When vector already holds at least rightCount elements, no memory is allocated
                // or freed. For example, 5 held and 3 incoming takes this path.
                if ((uint)rightCount <= (uint)count)
                {
                    // jdn gets the source range and the destination start. The new end becomes
                    // start + rightCount·12, so with 3 incoming the end is start + 36 and the two
                    // old elements beyond it drop out by moving the end only.
                    jdn(rightStart, rightEnd, start);
                    *(int*)((nint)vector + 16) = (*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12)) / 12 * 12 + *(int*)((nint)vector + 12);
                }
                else
                {
                    // A null buffer counts as capacity 0, the same rule that Vector_GetCapacity
                    // uses.
                    if (start == 0)
                    {
                        capacity = 0;
                    }
                    else
                    {
                        capacity = (*(int*)((nint)vector + 20) - start) / 12;
                    }
                    // For example, count 2, capacity 6 and 4 incoming takes this path.
                    if ((uint)rightCount <= (uint)capacity)
                    {
                        int copyStart = *(int*)((nint)_Right + 12);
                        // copyEnd marks the first count source elements. jdn copies right[0..2)
                        // over the two existing ones, then jdo writes right[2..4) starting at the
                        // current end, and its return value becomes the new end.
                        CToneSegmentRange* copyEnd = (CToneSegmentRange*)(count * 12 + copyStart);
                        jdn(copyStart, (int)copyEnd, start);
                        *(int*)((nint)vector + 16) = jdo(vector, (int)copyEnd, *(int*)((nint)_Right + 16), *(int*)((nint)vector + 16));
                    }
                    else
                    {
                        // The source is larger than capacity. The old buffer is freed before
                        // Vector_Allocate allocates exactly rightCount elements. It returns false
                        // only for zero, which cannot reach here because rightCount is nonzero.
                        if (start != 0)
                        {
                            delete(start);
                        }
                        // This is the same count as rightCount, recomputed from _Right's words.
                        uint required = (uint)((*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12)) / 12);
                        // On success, jdo writes the whole source range from the fresh start, and
                        // its return value becomes the end.
                        if (Vector_Allocate(vector, required))
                        {
                            *(int*)((nint)vector + 16) = jdo(vector, *(int*)((nint)_Right + 12), *(int*)((nint)_Right + 16), *(int*)((nint)vector + 12));
                        }
                    }
                }
            }
        }
        return vector;
    }

    /// <summary>
    /// For example, start 1000 and capacity end 1072 give 6. A null start returns 0 without reading
    /// +20.
    /// </summary>
    internal static unsafe uint Vector_GetCapacity(std.ez* vector)
    {
        int start = *(int*)((nint)vector + 12);
        int capacity;
        if (start == 0)
        {
            capacity = 0;
        }
        else
        {
            capacity = (*(int*)((nint)vector + 20) - start) / 12;
        }
        return (uint)capacity;
    }

    /// <summary>
    /// Builds a two-word result: word 0 copies vector's first word, and word 1 is the start
    /// pointer. A start above end goes to _invalid_parameter_noinfo. The std.dy overload does the
    /// same.
    /// </summary>
    internal static unsafe std.dz* Vector_Begin(
        std.ez* vector,
        std.dz* result
        )
    {
        // Vector's first word is the proxy block that ContainerBase_Construct allocates, so the
        // result ties back to its container through it.
        CToneSegmentRange* ptr = (CToneSegmentRange*)*(int*)((nint)vector + 12);
        *(int*)result = 0;
        // The addresses are compared as unsigned values. An empty vector, with start equal to end
        // or both null, passes.
        if (!((nuint)ptr <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    internal static unsafe std.dy* Vector_Begin(std.ez* vector, std.dy* result)
    {
        // Same steps as the std.dz overload above; only the result type differs.
        CToneSegmentRange* ptr = (CToneSegmentRange*)*(int*)((nint)vector + 12);
        *(int*)result = 0;
        if (!((nuint)ptr <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    /// <summary>
    /// Same two-word result, but with the end pointer; the check is again start ≤ end. The std.dy
    /// overload does the same.
    /// </summary>
    internal static unsafe std.dz* Vector_End(
        std.ez* vector,
        std.dz* result
        )
    {
        // For an empty vector this yields the same pointer that Vector_Begin gives.
        CToneSegmentRange* ptr = (CToneSegmentRange*)*(int*)((nint)vector + 16);
        *(int*)result = 0;
        if (!((uint)(*(int*)((nint)vector + 12)) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    internal static unsafe std.dy* Vector_End(
        std.ez* vector,
        std.dy* result
        )
    {
        CToneSegmentRange* ptr = (CToneSegmentRange*)*(int*)((nint)vector + 16);
        *(int*)result = 0;
        if (!((uint)(*(int*)((nint)vector + 12)) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    /// <summary>
    /// For example, end − start = 60 gives 5, and null start and end give 0.
    /// </summary>
    internal static unsafe uint Vector_GetSize(std.ez* vector)
    {
        return (uint)((*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12)) / 12);
    }

    /// <summary>
    /// This is the same 357913941 bound that Vector_Allocate checks against, the largest
    /// multiple-of-12 size that fits in 32 bits.
    /// </summary>
    internal static unsafe uint Vector_GetMaxSize(std.ez* vector)
    {
        return 357913941u;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool Vector_IsEmpty(std.ez* vector)
    {
        // The result is true when start equals end, including a vector that was never allocated
        // and has both set to null.
        return (*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12)) / 12 == 0;
    }

    /// <summary>
    /// vector is not read; allocator is returned exactly as passed.
    /// </summary>
    internal static unsafe std.fa* Vector_GetAllocator(
        std.ez* vector,
        std.fa* allocator
        )
    {
        return allocator;
    }

    internal static unsafe CToneSegmentRange* Vector_GetAt(
        std.ez* vector,
        uint _Pos
        )
    {
        // Any position from size upward reaches _invalid_parameter_noinfo. With size 4, _Pos 4
        // does and _Pos 3 does not, and being unsigned, _Pos cannot be negative.
        if (_Pos >= (uint)((*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12)) / 12))
        {
            _invalid_parameter_noinfo();
        }
        // For example, _Pos 3 gives start + 36.
        return (CToneSegmentRange*)((int)(_Pos * 12) + *(int*)((nint)vector + 12));
    }

    /// <summary>
    /// Same bounds check and same address arithmetic as Vector_GetAt.
    /// </summary>
    internal static unsafe CToneSegmentRange* qnp(
        std.ez* vector,
        uint _Pos
        )
    {
        if (_Pos >= (uint)((*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12)) / 12))
        {
            _invalid_parameter_noinfo();
        }
        return (CToneSegmentRange*)((int)(_Pos * 12) + *(int*)((nint)vector + 12));
    }

    internal static unsafe void Vector_PopBack(std.ez* vector)
    {
        int end = *(int*)((nint)vector + 16);
        // Only moves the end back by 12 bytes; on an empty vector nothing changes. The removed
        // element's bytes stay in the buffer.
        if ((end - *(int*)((nint)vector + 12)) / 12 != 0)
        {
            *(int*)((nint)vector + 16) = end - 12;
        }
    }

    internal static unsafe void ivy(
        std.ez* vector,
        uint _Count,
        CToneSegmentRange* _Val
        )
    {
        // Forwards all three arguments to iwe unchanged.
        iwe(vector, _Count, _Val);
    }

    internal static unsafe void Vector_Insert(
        std.ez* vector,
        std.dy _Where,
        uint _Count,
        CToneSegmentRange* _Val
        )
    {
        // _Where is passed by value, as the two-word position, to iwi.
        iwi(vector, _Where, _Count, _Val);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool Vector_Allocate(
        std.ez* vector,
        uint _Capacity
        )
    {
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
        // The three words were zeroed first, so a zero capacity returns false and leaves an empty
        // vector with no buffer.
        if (_Capacity == 0)
        {
            return false;
        }
        // Above 357913941 elements, iwk is called before any allocation is attempted.
        if (357913941u < _Capacity)
        {
            iwk();
        }
        CToneSegmentRange* ptr;
        // ixw receives the allocator at +8 and the element count.
        ptr = ixw((std.fa*)((nint)vector + 8), _Capacity);
        *(int*)((nint)vector + 12) = (int)ptr;
        *(int*)((nint)vector + 16) = (int)ptr;
        *(int*)((nint)vector + 20) = (int)((int)_Capacity * 12 + (nint)ptr);
        // With capacity 4, the three words become ptr, ptr and ptr + 48, giving size 0 and
        // capacity 4.
        return true;
    }

    /// <summary>
    /// Empty body; none of the arguments is used.
    /// </summary>
    internal static unsafe void iwg(
        std.ez* vector,
        CToneSegmentRange* _First,
        CToneSegmentRange* _Last
        )
    {
    }

    internal static unsafe void Vector_FreeBuffer(std.ez* vector)
    {
        uint start = (uint)(*(int*)((nint)vector + 12));
        // A null start skips delete. All three words are zeroed afterwards, so a second call frees
        // nothing, and size and capacity then read 0.
        if (start != 0u)
        {
            delete(start);
        }
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
    }

    /// <summary>
    /// Allocates a 4-byte proxy that holds a pointer back to container, and stores the proxy in
    /// container's first word; _Al is not read.
    /// </summary>
    internal static unsafe std.ey* ContainerBase_Construct(
        std.ey* container,
        std.fa* _Al
        )
    {
        // If @new returns null, proxy stays null and container's first word becomes null.
        void* ptr = @new(0x4u);
        std._Aux_cont* proxy;
        std._Aux_cont* allocated = (std._Aux_cont*)ptr;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = (int)container;
                proxy = (std._Aux_cont*)ptr;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            // constructed is set as the try block's last step, so this delete runs only when an
            // exception leaves the try before that point.
            if (!constructed)
            {
                delete((void*)allocated, ptr);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    /// <summary>
    /// Same steps as the std.ey overload of ContainerBase_Construct above.
    /// </summary>
    internal static unsafe std.ex* ContainerBase_Construct(
        std.ex* container,
        std.fa* _Al
        )
    {
        void* ptr = @new(0x4u);
        std._Aux_cont* proxy;
        std._Aux_cont* allocated = (std._Aux_cont*)ptr;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = (int)container;
                proxy = (std._Aux_cont*)ptr;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)allocated, ptr);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    /// <summary>
    /// Same steps as the std.ey overload above; _Right is not read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ex* ContainerBase_Construct(std.ex* container, std.ex* _Right)
    {
        void* ptr = @new(0x4u);
        std._Aux_cont* proxy;
        std._Aux_cont* allocated = (std._Aux_cont*)ptr;
        bool constructed = false;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = (int)container;
                proxy = (std._Aux_cont*)ptr;
            }
            else
            {
                proxy = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)allocated, ptr);
            }
        }
        *(int*)container = (int)proxy;
        return container;
    }

    /// <summary>
    /// Copies nothing from _Right. Container's proxy keeps pointing at container itself, not at
    /// _Right.
    /// </summary>
    internal static unsafe std.ex* ContainerBase_Assign(
        std.ex* container,
        std.ex* _Right
        )
    {
        return container;
    }

    /// <summary>
    /// Frees the block held in container's first word, as stored by ContainerBase_Construct.
    /// </summary>
    internal static unsafe void ContainerBase_Destruct(std.ex* container)
    {
        delete(*(int*)container);
    }

    /// <summary>
    /// There is nothing to set up, so allocator is returned as passed.
    /// </summary>
    internal static unsafe std.fa* Allocator_Construct(std.fa* allocator)
    {
        return allocator;
    }
}
