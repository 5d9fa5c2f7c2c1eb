partial class Module1
{
    internal static unsafe CWnd* CWnd_GetParent(CWnd* a)
    {
        return pvr(GetParent(*((int*)a + 8)));
    }

    internal static unsafe int GetTextMetrics(HDC__* hdc, tagTEXTMETRICA* lptm)
    {
        return GetTextMetricsA(hdc, lptm);
    }

    internal static unsafe int CDC_GetTextMetrics(CDC* a, tagTEXTMETRICA* lpMetrics)
    {
        return GetTextMetricsA(*((int*)a + 2), lpMetrics);
    }

    internal static unsafe int ltx(CDC* a, tagTEXTMETRICA* lpMetrics)
    {
        return GetTextMetricsA(*((int*)a + 2), lpMetrics);
    }

    internal static unsafe AFX_MSGMAP* CLCBmpDialog_GetMessageMap(CLCBmpDialog* a)
    {
        return lub();
    }

    internal static unsafe void lud(CLCBmpDialog* a)
    {
        pvf((CWnd*)a);
    }

    internal static unsafe void CLCBmpDialog_OnLButtonDown(CLCBmpDialog* a, uint nFlags, CPoint point)
    {
        // Only a plain left press with no other button or modifier bits (nFlags exactly 1,
        // MK_LBUTTON) starts a drag, and only while the word at index 34 is nonzero.
        if (nFlags == 1 && *((int*)a + 34) != 0)
        {
            // Capture is released first so the system can take the mouse. Message 0xA1 with 2 is a
            // non-client left press on the caption (WM_NCLBUTTONDOWN, HTCAPTION), so the system
            // moves the window as if its title bar were being dragged.
            ReleaseCapture();
            SendMessageA(*((int*)a + 8), 0xA1u, 2u, 0);
        }
        // pvi runs on every press, whether or not a drag was started.
        pvi((CWnd*)a);
    }

    internal static unsafe int CLCBmpDialog_PreTranslateMessage(CLCBmpDialog* a, tagMSG* pMsg)
    {
        return qdt((CDialog*)a, pMsg);
    }

    internal static unsafe void CLCBmpDialog_ApplyWindowRegion(CLCBmpDialog* a)
    {
        int region;

        // The region spans the width at word 32 and the height at word 33, measured from the
        // window origin. Its handle is held at word 39 until it is known whether the system took
        // it.
        HRGN__* newRegion = CreateRectRgn(0, 0, *((int*)a + 32), *((int*)a + 33));
        *((int*)a + 39) = (int)newRegion;
        // Once SetWindowRgn takes the region the system owns it, so only a refused one is deleted
        // below.
        if (SetWindowRgn(*((int*)a + 8), newRegion, 1) != 0)
            *((int*)a + 39) = 0;
        *((int*)a + 35) = 1;
        // When word 40 is set, the position is centred on the primary screen. With a screen 1024
        // pixels wide and a width of 800, word 36 becomes (1024 - 800) / 2 = 112. Integer division
        // truncates, so an odd difference puts the spare pixel on the right.
        if (*((int*)a + 40) != 0)
        {
            *((int*)a + 36) = (GetSystemMetrics(0) - *((int*)a + 32)) / 2;
            *((int*)a + 37) = (GetSystemMetrics(1) - *((int*)a + 33)) / 2;
        }
        region = *((int*)a + 39);
        // The handle is nonzero here only when SetWindowRgn refused it, so this frees a region the
        // system never took. The slot is then zeroed so it never holds a deleted handle.
        if (region != 0)
        {
            DeleteObject(region);
            *((int*)a + 39) = 0;
        }
    }

    internal static unsafe int CWnd_OnEraseBkgnd(CWnd* a, CDC* pDC)
    {
        return pvi(a);
    }

    internal static unsafe int CWnd_OnCreate(CWnd* a, tagCREATESTRUCTA* lpCreateStruct)
    {
        return pvi(a);
    }

    internal static unsafe long GetTime(long* _Time)
    {
        return _time64(_Time);
    }

    /// <summary>
    /// Both loaders count a zero or positive pzo result as success. luq fills the wave at byte 20
    /// and lus the wave at byte 160, which is the one LLabsMgr_GetSamples reads.
    /// </summary>
    internal static unsafe bool luq(LLabsMgr* a, sbyte* Path)
    {
        return pzo((COAudioWave*)((byte*)a + 20), Path) >= 0;
    }

    internal static unsafe bool lus(LLabsMgr* a, sbyte* Path)
    {
        return pzo((COAudioWave*)((byte*)a + 160), Path) >= 0;
    }

    /// <summary>
    /// Points *pTarget into the sample buffer of the wave at byte 160 and sets *nNumSamples for the
    /// span from dblStart to dblEnd. Each bound is multiplied by 22050 to get a sample index, and a
    /// start and end of zero together select the whole buffer. It returns false only when the end
    /// lies past the buffer and the start is not inside it. In that case the pointer has already
    /// been advanced and the count is left unchanged.
    /// </summary>
    internal static unsafe bool LLabsMgr_GetSamples(LLabsMgr* a, short** pTarget, uint* nNumSamples, double dblStart, double dblEnd)
    {
        bool result;
        COAudioWave* wave;
        uint totalSamples;
        uint startSample;
        uint endSample;

        result = true;
        wave = (COAudioWave*)((byte*)a + 160);
        *pTarget = (short*)qai((CWave*)pzn(wave));
        totalSamples = pzk(pzn(wave));
        if (dblStart == 0.0 && dblEnd == 0.0)
        {
            *nNumSamples = totalSamples;
            return result;
        }
        // Fractions truncate: a dblStart of 1.0 and a dblEnd of 2.5 give samples 22050 and 55125,
        // so a buffer of 100000 samples yields a count of 33075.
        startSample = (uint)(dblStart * 22050.0);
        endSample = (uint)(dblEnd * 22050.0);
        *pTarget += startSample;
        // An end past the buffer is cut back to the buffer length while the start is still inside.
        // For example, start 22050, end 132300 and 100000 samples give a count of 77950.
        if (endSample > totalSamples)
        {
            if (startSample < totalSamples)
            {
                *nNumSamples = totalSamples - startSample;
                return result;
            }
        }
        else
        {
            *nNumSamples = endSample - startSample;
            return result;
        }
        result = false;
        return result;
    }

    /// <summary>
    /// The limit goes to word 1078, just below the clip count at word 1079.
    /// </summary>
    internal static unsafe void LLabsMgr_SetLimitSec(LLabsMgr* a, int iLimitSec)
    {
        *((int*)a + 1078) = iLimitSec;
    }

    /// <summary>
    /// Counts clipped stretches: a sample at or beyond ±30000 is clipped, and each run of 8
    /// back-to-back clipped samples adds one. For example, 8 in a row give 1 and 15 in a row give
    /// 2. Stores the count for LLabsMgr_GetClipCount; an empty buffer gives 0.
    /// </summary>
    internal static unsafe int LLabsMgr_CountClipping(LLabsMgr* a, short* pt, uint nNumSamples)
    {
        short sample;
        uint i;
        int runLength;
        int clipCount;
        int lastClipped;

        // lastClipped starts at 0, so a clipped sample at index 1 continues a run even when sample
        // 0 was not clipped.
        lastClipped = 0;
        clipCount = 0;
        runLength = 0;
        for (i = 0; i < nNumSamples; ++i)
        {
            sample = pt[i];
            if (sample >= 30000 || sample <= -30000)
            {
                if (i == lastClipped + 1)
                {
                    // The counter is 0 on a run's first clipped sample and reaches 7 on its
                    // eighth. After each hit it resets, so the sample that completed one run also
                    // starts the next, and a long run adds one more for every further 7 samples:
                    // 22 in a row give 3.
                    if (++runLength >= 7)
                    {
                        ++clipCount;
                        runLength = 0;
                    }
                }
                else
                {
                    // A gap of any length between clipped samples restarts the run; unclipped
                    // samples otherwise change no state.
                    runLength = 0;
                }
                lastClipped = (int)i;
            }
        }
        *((int*)a + 1079) = clipCount;
        return clipCount;
    }

    internal static unsafe int LLabsMgr_GetClipCount(LLabsMgr* a)
    {
        return *((int*)a + 1079);
    }

    /// <summary>
    /// Only the pointer is stored, at word 28. Returning the manager allows chained calls, and
    /// nothing here copies or frees the utterance.
    /// </summary>
    internal static unsafe LLabsMgr* LLabsMgr_SetTutorUtterance(LLabsMgr* a, CUtterance* TutorUtterance)
    {
        *((int*)a + 28) = (int)TutorUtterance;
        return a;
    }

    internal static unsafe CUtterance* LLabsMgr_GetTutorUtterance(LLabsMgr* a)
    {
        return (CUtterance*)*((int*)a + 28);
    }

    internal static unsafe LLabsMgr* LLabsMgr_SetTutorUtteranceAlignment(LLabsMgr* a, CUtteranceAlignment* TutorUtteranceAlignment)
    {
        *((int*)a + 29) = (int)TutorUtteranceAlignment;
        return a;
    }

    internal static unsafe CUtteranceAlignment* LLabsMgr_GetTutorUtteranceAlignment(LLabsMgr* a)
    {
        return (CUtteranceAlignment*)*((int*)a + 29);
    }

    /// <summary>
    /// lvl through lvp read consecutive words 1080 to 1084 of the manager, just after the clip
    /// count and the limit.
    /// </summary>
    internal static unsafe int lvl(LLabsMgr* a)
    {
        return *((int*)a + 1080);
    }

    internal static unsafe int lvm(LLabsMgr* a)
    {
        return *((int*)a + 1081);
    }

    internal static unsafe int lvn(LLabsMgr* a)
    {
        return *((int*)a + 1082);
    }

    internal static unsafe int lvo(LLabsMgr* a)
    {
        return *((int*)a + 1083);
    }

    internal static unsafe int lvp(LLabsMgr* a)
    {
        return *((int*)a + 1084);
    }

    /// <summary>
    /// Scans 24 counters at words 1088 to 1111, taken as four groups of six, and picks the largest
    /// positive one. On a tie the lowest index wins, because only a strictly greater value replaces
    /// the current best. That counter is zeroed and its index, 0 to 23, is passed to lvr, whose
    /// result is returned. When no counter is above zero, the result is 32.
    /// </summary>
    internal static unsafe sbyte lvs(LLabsMgr* a)
    {
        int maxCount;
        int maxIndex;
        int* counts;

        maxIndex = -1;
        maxCount = 0;
        // counts starts at byte 4356, which is word 1089. So counts - 1 is a group's first slot
        // (word 1088 for group 0) and counts + 4 is its sixth, and the pointer then advances six
        // words per group.
        counts = (int*)((byte*)a + 4356);
        for (int group = 0; group < 4; ++group)
        {
            if (*(counts - 1) > maxCount)
            {
                maxCount = *(counts - 1);
                maxIndex = 6 * group;
            }
            if (*counts > maxCount)
            {
                maxCount = *counts;
                maxIndex = 6 * group + 1;
            }
            if (*(counts + 1) > maxCount)
            {
                maxCount = *(counts + 1);
                maxIndex = 6 * group + 2;
            }
            if (*(counts + 2) > maxCount)
            {
                maxCount = *(counts + 2);
                maxIndex = 6 * group + 3;
            }
            if (*(counts + 3) > maxCount)
            {
                maxCount = *(counts + 3);
                maxIndex = 6 * group + 4;
            }
            if (*(counts + 4) > maxCount)
            {
                maxCount = *(counts + 4);
                maxIndex = 6 * group + 5;
            }
            counts += 6;
        }
        if (maxIndex != -1)
        {
            *((int*)a + 1088 + maxIndex) = 0;
            return lvr(a, maxIndex);
        }
        return 32;
    }

    /// <summary>
    /// Runs the same search as lvs over words 1112 to 1135, starting from byte 4452. It clears the
    /// winning counter there and passes its index to lvu; 32 again means no counter was positive.
    /// </summary>
    internal static unsafe sbyte lvv(LLabsMgr* a)
    {
        int maxCount;
        int maxIndex;
        int* counts;

        maxIndex = -1;
        maxCount = 0;
        counts = (int*)((byte*)a + 4452);
        for (int group = 0; group < 4; ++group)
        {
            if (*(counts - 1) > maxCount)
            {
                maxCount = *(counts - 1);
                maxIndex = 6 * group;
            }
            if (*counts > maxCount)
            {
                maxCount = *counts;
                maxIndex = 6 * group + 1;
            }
            if (*(counts + 1) > maxCount)
            {
                maxCount = *(counts + 1);
                maxIndex = 6 * group + 2;
            }
            if (*(counts + 2) > maxCount)
            {
                maxCount = *(counts + 2);
                maxIndex = 6 * group + 3;
            }
            if (*(counts + 3) > maxCount)
            {
                maxCount = *(counts + 3);
                maxIndex = 6 * group + 4;
            }
            if (*(counts + 4) > maxCount)
            {
                maxCount = *(counts + 4);
                maxIndex = 6 * group + 5;
            }
            counts += 6;
        }
        if (maxIndex != -1)
        {
            *((int*)a + 1112 + maxIndex) = 0;
            return lvu(a, maxIndex);
        }
        return 32;
    }

    internal static unsafe rj* rj_Construct(rj* a)
    {
        *(int*)a = 0;
        return a;
    }

    /// <summary>
    /// A null interface pointer raises E_POINTER (-2147467261) through _com_issue_error instead of
    /// being returned.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMNamedNodeMap* vl_Dereference(vl* a)
    {
        MSXML2.IXMLDOMNamedNodeMap* map;

        map = *(MSXML2.IXMLDOMNamedNodeMap**)a;
        if (map == null)
        {
            _com_issue_error(-2147467261);
        }
        return map;
    }

    internal static unsafe vm* vm_Construct(vm* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal static unsafe int tk_GetSize(tk* a)
    {
        return *((int*)a + 2);
    }

    internal static unsafe void tk_RemoveAll(tk* a)
    {
        lhm(a, 0, -1);
    }

    /// <summary>
    /// The element pointer is at word 1 and the count at word 2. An index outside 0 to count - 1
    /// goes to AfxThrowInvalidArgException; otherwise the address is the element pointer plus 4
    /// bytes per index. The GetAt, GetAtConst and ElementAt variants for tk, tl and tn below use
    /// the same layout and check.
    /// </summary>
    internal static unsafe CUtterance** tk_GetAt(tk* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtterance**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe CUtterance** tk_GetAtConst(tk* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtterance**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe void tl_RemoveAll(tl* a)
    {
        lhp(a, 0, -1);
    }

    internal static unsafe CUtteranceAlignment** tl_GetAt(tl* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtteranceAlignment**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe CUtteranceAlignment** tl_GetAtConst(tl* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtteranceAlignment**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe int tn_GetSize(tn* a)
    {
        return *((int*)a + 2);
    }

    internal static unsafe ATL.bg* tn_GetAt(tn* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (ATL.bg*)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe CUtterance** tk_ElementAt(tk* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtterance**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe CUtterance** tk_ElementAtConst(tk* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtterance**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe CUtteranceAlignment** tl_ElementAt(tl* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtteranceAlignment**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe CUtteranceAlignment** tl_ElementAtConst(tl* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (CUtteranceAlignment**)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    internal static unsafe ATL.bg* tn_ElementAt(tn* a, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *((int*)a + 2))
        {
            AfxThrowInvalidArgException();
            return null;
        }
        else
        {
            return (ATL.bg*)((byte*)*((int*)a + 1) + 4 * nIndex);
        }
    }

    /// <summary>
    /// A nonzero second argument raises E_POINTER through _com_issue_error; otherwise the result
    /// only tests the first word. vm_IsNotNull, rj_IsNull and vm_IsNull follow the same rule.
    /// </summary>
    internal static unsafe bool rj_IsNotNull(rj* a, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)a != 0;
    }

    /// <summary>
    /// Same rule as vl_Dereference: a null list pointer raises E_POINTER rather than being
    /// returned.
    /// </summary>
    internal static unsafe IXMLDOMNodeList* vm_Dereference(vm* a)
    {
        IXMLDOMNodeList* list;

        list = *(IXMLDOMNodeList**)a;
        if (list == null)
        {
            _com_issue_error(-2147467261);
        }
        return list;
    }

    internal static unsafe bool vm_IsNotNull(vm* a, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)a != 0;
    }

    internal static unsafe bool rj_IsNull(rj* a, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)a == 0;
    }

    internal static unsafe bool vm_IsNull(vm* a, int @null)
    {
        if (@null != 0)
        {
            _com_issue_error(-2147467261);
        }
        return *(int*)a == 0;
    }

    /// <summary>
    /// Only variant types 3, 10 and 11 (VT_I4, VT_ERROR, VT_BOOL) are accepted; any other raises
    /// E_INVALIDARG (-2147024809). The type is written to the first 16 bits and the value at byte
    /// 8.
    /// </summary>
    internal static unsafe _variant_t* _variant_t_Construct(_variant_t* a, int lSrc, ushort vtSrc)
    {
        switch (vtSrc)
        {
            case 3:
            case 10:
            case 11:
                break;
            default:
                _com_issue_error(-2147024809);
                break;
        }
        if (vtSrc == 10)
        {
            *(short*)a = 10;
            *((int*)a + 2) = lSrc;
        }
        else if (vtSrc == 11)
        {
            *(short*)a = 11;
            // A boolean is stored as -1 for any nonzero lSrc and as ~(-1) = 0 for zero, so an lSrc
            // of 5 is stored as -1.
            int boolValue = -1;
            if (lSrc == 0)
            {
                boolValue = ~boolValue;
            }
            *((short*)a + 4) = (short)boolValue;
        }
        else
        {
            *(short*)a = 3;
            *((int*)a + 2) = lSrc;
        }
        return a;
    }

    /// <summary>
    /// VariantInit leaves the variant empty with no value to release.
    /// </summary>
    internal static unsafe _variant_t* _variant_t_Construct(_variant_t* a)
    {
        VariantInit((tagVARIANT*)a);
        return a;
    }

    /// <summary>
    /// Only a negative HRESULT counts as failure and is raised; zero and positive codes pass
    /// silently.
    /// </summary>
    internal static void CheckError(int hr)
    {
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    /// <summary>
    /// A null pSrc means converting in place. VariantChangeType is skipped only when converting in
    /// place to the type already held, and a negative result is raised as a COM error.
    /// </summary>
    internal static unsafe void _variant_t_ChangeType(_variant_t* a, ushort vartype, _variant_t* pSrc)
    {
        int hr;

        if (pSrc == null)
        {
            pSrc = a;
        }
        if (a != pSrc || *(ushort*)a != vartype)
        {
            hr = VariantChangeType((tagVARIANT*)a, (tagVARIANT*)pSrc, 0, vartype);
            if (hr < 0)
            {
                _com_issue_error(hr);
            }
        }
    }

    /// <summary>
    /// The sum wraps modulo 2^32, and a wrapped sum is always below both operands. For example,
    /// 0xFFFFFFFF + 2 gives 1, which is less than 2, so -1 is returned and *puResult is not
    /// written.
    /// </summary>
    internal static unsafe int UIntAdd(uint uAugend, uint uAddend, uint* puResult)
    {
        uint sum;

        sum = uAddend + uAugend;
        if (sum < uAddend)
        {
            return -1;
        }
        *puResult = sum;
        return 0;
    }

    /// <summary>
    /// The product is formed in 64 bits so overflow can be seen. 65536 * 65536 = 4294967296 exceeds
    /// the 32-bit maximum and gives -1 with *puResult untouched, while 65535 * 65537 = 4294967295
    /// just fits.
    /// </summary>
    internal static unsafe int UIntMult(uint uMultiplicand, uint uMultiplier, uint* puResult)
    {
        ulong product = (ulong)uMultiplicand * uMultiplier;
        if (4294967295UL < product)
            return -1;
        *puResult = (uint)product;
        return 0;
    }

    /// <summary>
    /// Builds a new 12-byte data block from a and s with kxh, then releases a's old block through
    /// kxm and stores the new block in a's first word. The new block must exist before the old one
    /// is released, because a is one of its inputs. If kxh throws, the finally block frees the 12
    /// bytes; a null result raises E_OUTOFMEMORY (-2147024882).
    /// </summary>
    internal static unsafe _bstr_t* _bstr_t_Append(_bstr_t* a, _bstr_t* s)
    {
        _bstr_t.Data_t* data;
        _bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                data = kxh(memory, a, s);
            }
            else
            {
                data = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory);
            }
        }
        if (data == null)
            _com_issue_error(-2147024882);
        uint pData = (uint)*(int*)a;
        if (pData != 0)
        {
            kxm(pData);
            *(int*)a = 0;
        }
        *(int*)a = (int)data;
        return a;
    }

    /// <summary>
    /// Colours hold red in the low byte, green in the next and blue in the third, and the top byte
    /// is dropped from the result. A channel that would pass 255 keeps its old value rather than
    /// being clamped: with 51 added, a red of 220 stays 220 while a green of 100 becomes 151.
    /// </summary>
    internal static unsafe uint CMacSliderCtrl_LightenColor(CMacSliderCtrl* a, uint crColor, byte byIncreaseVal)
    {
        byte red = (byte)crColor;
        byte green = (byte)(crColor >> 8);
        byte blue = (byte)(crColor >> 16);
        int value;

        value = byIncreaseVal + red;
        if (value <= 0xFF)
            red = (byte)value;
        value = byIncreaseVal + green;
        if (value <= 0xFF)
            green = (byte)value;
        value = byIncreaseVal + blue;
        if (value <= 0xFF)
            blue = (byte)value;
        return ((uint)blue << 16) | ((uint)green << 8) | red;
    }

    /// <summary>
    /// A channel below byReduceVal is left unchanged rather than set to 0: with 51, a red of 30
    /// stays 30 and a green of 200 becomes 149.
    /// </summary>
    internal static unsafe uint CMacSliderCtrl_DarkenColor(CMacSliderCtrl* a, uint crColor, byte byReduceVal)
    {
        byte red = (byte)crColor;
        byte green = (byte)(crColor >> 8);
        byte blue = (byte)(crColor >> 16);

        if (red >= byReduceVal)
            red = (byte)(red - byReduceVal);
        if (green >= byReduceVal)
            green = (byte)(green - byReduceVal);
        if (blue >= byReduceVal)
            blue = (byte)(blue - byReduceVal);
        return ((uint)blue << 16) | ((uint)green << 8) | red;
    }

    internal static unsafe AFX_MSGMAP* CMacSliderCtrl_GetMessageMap(CMacSliderCtrl* a)
    {
        return lyg();
    }

    /// <summary>
    /// Derives the slider's palette from the colour at word 39. Words 40 and 41 hold it lightened
    /// by 51 once and twice, words 42 and 43 hold it darkened by 51 once and twice, and word 46
    /// holds the button highlight system colour (20). Word 45 is set per channel halfway between
    /// button face (15) and shadow (16), and word 44 halfway between shadow and dark shadow (21).
    /// CMacSliderCtrl_CreatePens then turns these words into pens.
    /// </summary>
    internal static unsafe void CMacSliderCtrl_BuildPalette(CMacSliderCtrl* a)
    {
        uint baseColor;
        uint lighter;
        uint darker;
        uint faceColor;
        uint shadowColor;
        uint darkShadowColor;
        byte faceRed, faceGreen, faceBlue;
        byte shadowRed, shadowGreen, shadowBlue;
        byte darkRed, darkGreen, darkBlue;

        baseColor = (uint)*((int*)a + 39);
        lighter = CMacSliderCtrl_LightenColor(a, baseColor, 51);
        *((int*)a + 40) = (int)lighter;
        *((int*)a + 41) = (int)CMacSliderCtrl_LightenColor(a, lighter, 51);
        darker = CMacSliderCtrl_DarkenColor(a, baseColor, 51);
        *((int*)a + 42) = (int)darker;
        *((int*)a + 43) = (int)CMacSliderCtrl_DarkenColor(a, darker, 51);
        *((int*)a + 46) = (int)GetSysColor(20);
        faceColor = GetSysColor(15);
        shadowColor = GetSysColor(16);
        darkShadowColor = GetSysColor(21);
        faceRed = (byte)faceColor;
        faceGreen = (byte)(faceColor >> 8);
        faceBlue = (byte)(faceColor >> 16);
        shadowRed = (byte)shadowColor;
        shadowGreen = (byte)(shadowColor >> 8);
        shadowBlue = (byte)(shadowColor >> 16);
        darkRed = (byte)darkShadowColor;
        darkGreen = (byte)(darkShadowColor >> 8);
        darkBlue = (byte)(darkShadowColor >> 16);
        *((int*)a + 45) = (int)(((uint)(byte)(((shadowBlue - faceBlue) >> 1) + faceBlue) << 16) |
                                ((uint)(byte)(((shadowGreen - faceGreen) >> 1) + faceGreen) << 8) |
                                (byte)(((shadowRed - faceRed) >> 1) + faceRed));
        *((int*)a + 44) = (int)(((uint)(byte)(((darkBlue - shadowBlue) >> 1) + shadowBlue) << 16) |
                                ((uint)(byte)(((darkGreen - shadowGreen) >> 1) + shadowGreen) << 8) |
                                (byte)(((darkRed - shadowRed) >> 1) + shadowRed));
    }

    /// <summary>
    /// Pens are released first by CMacSliderCtrl_DeletePens, then rebuilt in the same slots from the
    /// current palette. Call CMacSliderCtrl_BuildPalette before this so the colours are current.
    /// </summary>
    internal static unsafe void CMacSliderCtrl_CreatePens(CMacSliderCtrl* a)
    {
        uint color;

        CMacSliderCtrl_DeletePens(a);
        color = (uint)*((int*)a + 40);
        // Every pen is solid (style 0) and one pixel wide. The slot at byte 84 + 8k receives the
        // colour word 39 + k, for k from 0 to 7.
        pov((CGdiObject*)((byte*)a + 92), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 41);
        pov((CGdiObject*)((byte*)a + 100), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 39);
        pov((CGdiObject*)((byte*)a + 84), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 42);
        pov((CGdiObject*)((byte*)a + 108), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 43);
        pov((CGdiObject*)((byte*)a + 116), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 44);
        pov((CGdiObject*)((byte*)a + 124), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 45);
        pov((CGdiObject*)((byte*)a + 132), (void*)CreatePen(0, 1, color));
        color = (uint)*((int*)a + 46);
        pov((CGdiObject*)((byte*)a + 140), (void*)CreatePen(0, 1, color));
    }

    /// <summary>
    /// Each slot's handle is read from the word 4 bytes into the slot, for example word 22 for the
    /// slot at byte 84 and word 24 for byte 92. pow runs only for nonzero handles, so slots not yet
    /// filled are skipped.
    /// </summary>
    internal static unsafe void CMacSliderCtrl_DeletePens(CMacSliderCtrl* a)
    {
        if (*((int*)a + 24) != 0)
        {
            pow((CGdiObject*)((byte*)a + 92));
        }
        if (*((int*)a + 26) != 0)
        {
            pow((CGdiObject*)((byte*)a + 100));
        }
        if (*((int*)a + 22) != 0)
        {
            pow((CGdiObject*)((byte*)a + 84));
        }
        if (*((int*)a + 28) != 0)
        {
            pow((CGdiObject*)((byte*)a + 108));
        }
        if (*((int*)a + 30) != 0)
        {
            pow((CGdiObject*)((byte*)a + 116));
        }
        if (*((int*)a + 32) != 0)
        {
            pow((CGdiObject*)((byte*)a + 124));
        }
        if (*((int*)a + 34) != 0)
        {
            pow((CGdiObject*)((byte*)a + 132));
        }
        if (*((int*)a + 36) != 0)
        {
            pow((CGdiObject*)((byte*)a + 140));
        }
    }

    /// <summary>
    /// Rebuilds the palette and pens but does not redraw, unlike CMacSliderCtrl_SetBaseColor and lys.
    /// </summary>
    internal static unsafe void lyo(CMacSliderCtrl* a, uint crColor)
    {
        *((int*)a + 38) = (int)crColor;
        CMacSliderCtrl_BuildPalette(a);
        CMacSliderCtrl_CreatePens(a);
    }

    internal static unsafe uint lyp(CMacSliderCtrl* a)
    {
        return (uint)*((int*)a + 38);
    }

    /// <summary>
    /// The palette is built from word 39, so the colour must be stored before
    /// CMacSliderCtrl_BuildPalette runs. Flags 0x105 invalidate and erase the whole window and
    /// repaint it at once.
    /// </summary>
    internal static unsafe void CMacSliderCtrl_SetBaseColor(CMacSliderCtrl* a, uint crColor)
    {
        *((int*)a + 39) = (int)crColor;
        CMacSliderCtrl_BuildPalette(a);
        CMacSliderCtrl_CreatePens(a);
        RedrawWindow(*((int*)a + 8), 0, 0, 0x105u);
    }

    internal static unsafe uint CMacSliderCtrl_GetBaseColor(CMacSliderCtrl* a)
    {
        return (uint)*((int*)a + 39);
    }

    internal static unsafe void lys(CMacSliderCtrl* a, uint crColor)
    {
        *((int*)a + 37) = (int)crColor;
        CMacSliderCtrl_BuildPalette(a);
        CMacSliderCtrl_CreatePens(a);
        RedrawWindow(*((int*)a + 8), 0, 0, 0x105u);
    }

    internal static unsafe uint lyt(CMacSliderCtrl* a)
    {
        return (uint)*((int*)a + 37);
    }

    /// <summary>
    /// Coordinates run left, top, right, bottom, and each side moves outward by its own amount. For
    /// example, (10, 10, 20, 20) inflated by 2, 3, 4, 5 becomes (8, 7, 24, 25); CRect_DeflateRect
    /// moves the sides inward instead.
    /// </summary>
    internal static unsafe void CRect_InflateRect(CRect* a, int l, int t, int r, int b)
    {
        *(int*)a -= l;
        *((int*)a + 1) -= t;
        *((int*)a + 2) += r;
        *((int*)a + 3) += b;
    }

    /// <summary>
    /// Messages 0x402 and 0x401 (TBM_GETRANGEMAX and TBM_GETRANGEMIN) return the trackbar's limits
    /// directly as the SendMessageA result.
    /// </summary>
    internal static unsafe int CSliderCtrl_GetRangeMax(CSliderCtrl* a)
    {
        return SendMessageA(*((int*)a + 8), 0x402u, 0u, 0);
    }

    internal static unsafe int CSliderCtrl_GetRangeMin(CSliderCtrl* a)
    {
        return SendMessageA(*((int*)a + 8), 0x401u, 0u, 0);
    }

    internal static unsafe int CDC_FloodFill(CDC* a, int x, int y, uint crColor)
    {
        // FloodFill draws through the handle at word 1 of the DC object, while the text-metric
        // helpers above read through the handle at word 2.
        return FloodFill(*((int*)a + 1), x, y, crColor);
    }

    internal static unsafe void CRect_DeflateRect(CRect* a, int l, int t, int r, int b)
    {
        *(int*)a += l;
        *((int*)a + 1) += t;
        *((int*)a + 2) -= r;
        *((int*)a + 3) -= b;
    }

    internal static unsafe void CSliderCtrl_GetThumbRect(CSliderCtrl* a, tagRECT* lprc)
    {
        // Message 0x419 (TBM_GETTHUMBRECT) makes the control fill the rectangle at lprc; the
        // return value is not used.
        SendMessageA(*((int*)a + 8), 0x419u, 0u, lprc);
    }


    internal static unsafe CRect* CRect_Construct(CRect* a, tagRECT* srcRect)
    {
        CopyRect((tagRECT*)a, srcRect);
        return a;
    }

    /// <summary>
    /// The SizeF, Size, PointF and Point copies each copy two 4-byte fields in order and return the
    /// target.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.SizeF* SizeF_CopyConstruct(Gdiplus.SizeF* a, Gdiplus.SizeF* size)
    {
        *(float*)a = *(float*)size;
        *((float*)a + 1) = *((float*)size + 1);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.Size* Size_CopyConstruct(Gdiplus.Size* a, Gdiplus.Size* size)
    {
        *(int*)a = *(int*)size;
        *((int*)a + 1) = *((int*)size + 1);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.PointF* PointF_CopyConstruct(Gdiplus.PointF* a, Gdiplus.PointF* point)
    {
        *(float*)a = *(float*)point;
        *((float*)a + 1) = *((float*)point + 1);
        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.Point* Point_CopyConstruct(Gdiplus.Point* a, Gdiplus.Point* point)
    {
        *(int*)a = *(int*)point;
        *((int*)a + 1) = *((int*)point + 1);
        return a;
    }

    /// <summary>
    /// The target's handle word is cleared before GdipCloneStringFormat writes the clone's handle
    /// into it, so the copy gets its own native format. The returned status is stored in word 1.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe Gdiplus.StringFormat* StringFormat_CopyConstruct(Gdiplus.StringFormat* a, Gdiplus.StringFormat* source)
    {
        *(int*)a = 0;
        *((int*)a + 1) = (int)GdipCloneStringFormat(*(int*)source, (Gdiplus.GpStringFormat**)a);
        return a;
    }

    internal static unsafe void GraphicsPath_SetNativePath(Gdiplus.GraphicsPath* a, Gdiplus.GpPath* nativePath)
    {
        *(int*)a = (int)nativePath;
    }

    /// <summary>
    /// Only a failure is recorded, so a later Ok never overwrites an error already stored in word
    /// 1.
    /// </summary>
    internal static unsafe Gdiplus.Status GraphicsPath_SetStatus(Gdiplus.GraphicsPath* a, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *((int*)a + 1) = (int)status;
            return status;
        }
        else
        {
            return Gdiplus.Status.Ok;
        }
    }

    internal static unsafe int lzm(CBelviniaApp* a)
    {
        return *((int*)a + 204);
    }

    /// <summary>
    /// Copies word 1, the four 4-byte members at bytes 8 to 20 through ppe, and words 6 and 7; the
    /// word at offset 0 is left as it was.
    /// </summary>
    internal static unsafe CSerialNo* CSerialNo_Assign(CSerialNo* a, CSerialNo* b)
    {
        *((int*)a + 1) = *((int*)b + 1);
        ppe((ATL.bg*)((byte*)a + 8), (ATL.bg*)((byte*)b + 8));
        ppe((ATL.bg*)((byte*)a + 12), (ATL.bg*)((byte*)b + 12));
        ppe((ATL.bg*)((byte*)a + 16), (ATL.bg*)((byte*)b + 16));
        ppe((ATL.bg*)((byte*)a + 20), (ATL.bg*)((byte*)b + 20));
        *((int*)a + 6) = *((int*)b + 6);
        *((int*)a + 7) = *((int*)b + 7);
        return a;
    }

    /// <summary>
    /// qex runs first. The memory is freed only when bit 0 of b is set, and the pointer is returned
    /// in both cases.
    /// </summary>
    internal static unsafe void* CSerialNo_DeletingDestructor(CSerialNo* a, uint b)
    {
        qex(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        return a;
    }

    internal static unsafe AFX_MSGMAP* CBelviniaApp_GetMessageMap(CBelviniaApp* a)
    {
        return mab();
    }

    /// <summary>
    /// qeh is called before qeg, and qeg's result is returned.
    /// </summary>
    internal static unsafe int mal(CBelviniaApp* a)
    {
        qeh();
        return qeg((CWinApp*)a);
    }

    internal static unsafe uint mam(CBelviniaApp* a)
    {
        return (uint)*((int*)a + 202);
    }

    internal static unsafe int CWnd_SetForegroundWindow(CWnd* a)
    {
        return SetForegroundWindow(*((int*)a + 8));
    }

    internal static unsafe void CWnd_BringWindowToTop(CWnd* a)
    {
        BringWindowToTop(*((int*)a + 8));
    }

    /// <summary>
    /// The resource handle is written into word 3 of the structure returned by AfxGetModuleState.
    /// </summary>
    internal static unsafe void AfxSetResourceHandle(HINSTANCE__* hInstResource)
    {
        *((int*)AfxGetModuleState() + 3) = (int)hInstResource;
    }

    internal static unsafe boost.asio.detail.noncopyable* noncopyable_Construct(boost.asio.detail.noncopyable* a)
    {
        return a;
    }

    internal static unsafe void noncopyable_Destruct(boost.asio.detail.noncopyable* a)
    {
    }

    internal static unsafe boost.noncopyable_.noncopyable* noncopyable_Construct(boost.noncopyable_.noncopyable* a)
    {
        return a;
    }

    internal static unsafe void noncopyable_Destruct(boost.noncopyable_.noncopyable* a)
    {
    }

    /// <summary>
    /// mbh, mbi and mbj fill the statics foy, fow and fou with the category pointers returned by
    /// qgf and qgg.
    /// </summary>
    internal static unsafe void mbh()
    {
        foy = qgf();
    }

    internal static unsafe void mbi()
    {
        fow = qgf();
    }

    internal static unsafe void mbj()
    {
        fou = qgg();
    }

    /// <summary>
    /// A default code carries the value 0 and the category returned by qgg.
    /// </summary>
    internal static unsafe boost.system.error_code* error_code_Construct(boost.system.error_code* a)
    {
        *(int*)a = 0;
        *((int*)a + 1) = (int)qgg();
        return a;
    }

    internal static unsafe boost.system.error_code* error_code_Construct(boost.system.error_code* a, int val, boost.system.error_category* cat)
    {
        *(int*)a = val;
        *((int*)a + 1) = (int)cat;
        return a;
    }

    internal static unsafe int error_code_GetValue(boost.system.error_code* a)
    {
        return *(int*)a;
    }

    internal static void mbn()
    {
    }

    internal static unsafe boost.system.error_condition* error_category_DefaultErrorCondition(boost.system.error_category* a, boost.system.error_condition* b, int ev)
    {
        *(int*)b = ev;
        *((int*)b + 1) = (int)a;
        return b;
    }

    /// <summary>
    /// Categories are compared by address: this matches only when the code's category word is this
    /// very category and its value equals condition.
    /// </summary>
    internal static unsafe bool error_category_Equivalent(boost.system.error_category* a, boost.system.error_code* code, int condition)
    {
        return (int)a == *((int*)code + 1) && *(int*)code == condition;
    }

    /// <summary>
    /// mcc runs only for a nonzero error value and only while fpe is set, so a zero code is never
    /// reported.
    /// </summary>
    internal static unsafe void mbr(boost.system.error_code* err, sbyte* location)
    {
        if (*(int*)err != 0 && fpe != null)
        {
            mcc(err, location);
        }
    }

    internal static unsafe void mbx(std.exception* a)
    {
    }

    internal static unsafe boost.system.error_category* mcd()
    {
        return qgg();
    }

    internal static unsafe boost.system.error_category* mce()
    {
        return qgg();
    }

    internal static unsafe boost.system.error_category* mcf()
    {
        return qgg();
    }

    internal static unsafe void mcg()
    {
        foh = qgg();
    }

    internal static unsafe void mch()
    {
        fof = qgg();
    }

    internal static unsafe void mci()
    {
        fod = qgg();
    }

    /// <summary>
    /// The shared counter is decremented atomically, and WSACleanup runs only when it reaches zero,
    /// so only the last of several users shuts Winsock down.
    /// </summary>
    internal static unsafe void winsock_init_base_Cleanup(boost.asio.detail.winsock_init_base.data* d)
    {
        if (InterlockedDecrement((int*)d) == 0)
        {
            WSACleanup();
        }
    }

    internal static unsafe boost.asio.io_service.id* id_Construct(boost.asio.io_service.id* a)
    {
        return a;
    }

    /// <summary>
    /// The increment is atomic, so several threads can start work on the same service at once.
    /// </summary>
    internal static unsafe void win_iocp_io_service_WorkStarted(boost.asio.detail.win_iocp_io_service* a)
    {
        InterlockedIncrement((int*)((byte*)a + 24));
    }

    /// <summary>
    /// The copy shares the same service and bumps its work count at byte 24, the counter
    /// win_iocp_io_service_WorkStarted raises. Each copy therefore holds its own count.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe boost.asio.io_service.work* work_CopyConstruct(boost.asio.io_service.work* a,
         boost.asio.io_service.work* other)
    {
        int service;
        service = *(int*)other;
        *(int*)a = service;
        // service holds the address as an int, so + 24 here is a byte offset, matching the
        // (byte*)a + 24 used by win_iocp_io_service_WorkStarted.
        InterlockedIncrement((int*)(service + 24));
        return a;
    }
}
