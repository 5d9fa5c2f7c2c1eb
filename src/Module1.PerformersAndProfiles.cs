/*
 * Reads and writes fields of unmanaged objects at fixed byte offsets. Most methods cast the object
 * pointer to a byte pointer, add a constant and read or write an int, a pointer or a string member
 * through ppe. The performer methods share one options word at 1360, split into nibble fields by
 * mask, and a range block at 136 to 156 that CPerformer_SetRange fills and CPerformer_ClearRange
 * resets. Drawing needs a set order: CPerformer_SetBitmaps, CPerformer_CreateDCs and
 * CPerformer_SelectBitmaps, then CPerformer_RestoreBitmaps before the DCs go. Each _Construct at
 * the end stores null, and those that take an int raise a COM error when it is non-zero.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Clears only the int at offset 4. The wave member at 208 that COAudioPlayer_GetWave uses is
    /// left as it is.
    /// </summary>
    internal static unsafe void kgw(COAudioPlayer* player)
    {
        *(int*)((byte*)player + 4) = 0;
    }

    /// <summary>
    /// Passes pzn the address of the wave member embedded at 208, not a pointer read from there.
    /// The result is whatever pzn returns for that address.
    /// </summary>
    internal static unsafe COWave* COAudioPlayer_GetWave(COAudioPlayer* player)
    {
        return pzn((COAudioWave*)((byte*)player + 208));
    }

    internal static unsafe int khh(COAudioRecorder* recorder)
    {
        return *(int*)((byte*)recorder + 300);
    }

    /// <summary>
    /// For example, nResult 0x10 stores 0x10 and returns 1, and nResult 0 stores 0 and returns 0.
    /// Callers get only a yes or no here; the exact code stays at offset 4.
    /// </summary>
    internal static unsafe int COAudioUtility_SetResult(COAudioUtility* utility, uint nResult)
    {
        *(uint*)((byte*)utility + 4) = nResult;
        // Stores the raw result and reports 1 for any non-zero value.
        return nResult != 0u ? 1 : 0;
    }

    /// <summary>
    /// CAlignmentBlock_GetType and CAlignmentBlock_SetType share offset 44, so the getter returns
    /// exactly the last value set.
    /// </summary>
    internal static unsafe int CAlignmentBlock_GetType(CAlignmentBlock* block)
    {
        return *(int*)((byte*)block + 44);
    }

    internal static unsafe void CAlignmentBlock_SetType(CAlignmentBlock* block, int nType)
    {
        *(int*)((byte*)block + 44) = nType;
    }

    /// <summary>
    /// The dictionary pointers read by kht, khu and khv at 24, 32 and 40 alternate with the phoneme
    /// database pointers read by khw, khx and khy at 28, 36 and 44. The int that khz reads at 20
    /// sits just before the first of them.
    /// </summary>
    internal static unsafe CDictionary* kht(CLanguageOption* option)
    {
        return *(CDictionary**)((byte*)option + 24);
    }

    internal static unsafe CDictionary* khu(CLanguageOption* option)
    {
        return *(CDictionary**)((byte*)option + 32);
    }

    internal static unsafe CDictionary* khv(CLanguageOption* option)
    {
        return *(CDictionary**)((byte*)option + 40);
    }

    internal static unsafe CPhonemeDB* khw(CLanguageOption* option)
    {
        return *(CPhonemeDB**)((byte*)option + 28);
    }

    internal static unsafe CPhonemeDB* khx(CLanguageOption* option)
    {
        return *(CPhonemeDB**)((byte*)option + 36);
    }

    internal static unsafe CPhonemeDB* khy(CLanguageOption* option)
    {
        return *(CPhonemeDB**)((byte*)option + 44);
    }

    internal static unsafe int khz(CLanguageOption* option)
    {
        return *(int*)((byte*)option + 20);
    }

    /// <summary>
    /// Unlike the accessors above, this returns an address inside the option object, not a pointer
    /// stored in it. The grader at 168 is part of the option's own memory.
    /// </summary>
    internal static unsafe CGraderBase* kia(CLanguageOption* option)
    {
        return (CGraderBase*)((byte*)option + 168);
    }

    internal static unsafe CGraderBase* kib(CLanguageOption* option)
    {
        return (CGraderBase*)((byte*)option + 3432);
    }

    /// <summary>
    /// Computes the same offset, 3432, as kib. That is also the grader CStudentPerformer_GetGrader
    /// returns for part types 1 and 2.
    /// </summary>
    internal static unsafe CGraderBase* kic(CLanguageOption* option)
    {
        return (CGraderBase*)((byte*)option + 3432);
    }

    /// <summary>
    /// kid and kie read the pointers stored at 40672 and 40676, past the embedded grader that kib
    /// and kic address at 3432.
    /// </summary>
    internal static unsafe CDictionary* kid(CLanguageOption* option)
    {
        return *(CDictionary**)((byte*)option + 40672);
    }

    internal static unsafe CPhonemeDB* kie(CLanguageOption* option)
    {
        return *(CPhonemeDB**)((byte*)option + 40676);
    }

    /// <summary>
    /// This embedded grader at 40712 is the one CStudentPerformer_GetGrader picks for part type 3.
    /// </summary>
    internal static unsafe CGraderBase* kif(CLanguageOption* option)
    {
        return (CGraderBase*)((byte*)option + 40712);
    }

    /// <summary>
    /// Stores only the five given values. The DC handles at 1364 and 1368 and the bitmap handles at
    /// 104 and 108 are filled later by CPerformer_CreateDCs and CPerformer_SetBitmaps.
    /// CStudentPerformer_Init calls this for the shared fields.
    /// </summary>
    internal static unsafe void CPerformer_Init(CPerformer* performer, void* pParentDlg, CDC* pmemDC, CDC* pmemBackupDC, COWaveOut* pWaveOut, byte byType)
    {
        *(void**)((byte*)performer + 1356) = pParentDlg;
        *(CDC**)((byte*)performer + 84) = pmemDC;
        *(CDC**)((byte*)performer + 88) = pmemBackupDC;
        *(COWaveOut**)((byte*)performer + 208) = pWaveOut;
        *((byte*)performer + 1388) = byType;
    }

    /// <summary>
    /// Stores both pointers as given, without copying anything, and keeps the frame sample count at
    /// 176, next to the first color slot at 180.
    /// </summary>
    internal static unsafe void CPerformer_SetDictionaryAndPhonemeDB(CPerformer* performer, CDictionary* pDict, CPhonemeDB* pPhone, uint nFrameSampleNum)
    {
        *(CDictionary**)((byte*)performer + 1332) = pDict;
        *(CPhonemeDB**)((byte*)performer + 1336) = pPhone;
        *(uint*)((byte*)performer + 176) = nFrameSampleNum;
    }

    /// <summary>
    /// kin through kir each copy one color value from the caller's pointer, to 180, 188, 184, 192
    /// and 196 in that order. The pointer is read once and not kept, so it only has to be valid
    /// during the call.
    /// </summary>
    internal static unsafe void kin(CPerformer* performer, uint* color)
    {
        *(uint*)((byte*)performer + 180) = *color;
    }

    internal static unsafe void kio(CPerformer* performer, uint* color)
    {
        *(uint*)((byte*)performer + 188) = *color;
    }

    internal static unsafe void kip(CPerformer* performer, uint* color)
    {
        *(uint*)((byte*)performer + 184) = *color;
    }

    internal static unsafe void kiq(CPerformer* performer, uint* color)
    {
        *(uint*)((byte*)performer + 192) = *color;
    }

    internal static unsafe void kir(CPerformer* performer, uint* color)
    {
        *(uint*)((byte*)performer + 196) = *color;
    }

    internal static unsafe int CPerformer_SetBitmaps(CPerformer* performer, HBITMAP__* hWaveBitmap, HBITMAP__* hInformationBitmap)
    {
        *(HBITMAP__**)((byte*)performer + 104) = hWaveBitmap;
        *(HBITMAP__**)((byte*)performer + 108) = hInformationBitmap;
        // Only stores the handles. They take effect in the DCs at the next CPerformer_SelectBitmaps call, so set them
        // first.
        return 1;
    }

    /// <summary>
    /// CreateCompatibleDC with a null argument makes memory DCs compatible with the current screen.
    /// Each starts with a default one-pixel bitmap selected, which CPerformer_SelectBitmaps later
    /// swaps out.
    /// </summary>
    internal static unsafe void CPerformer_CreateDCs(CPerformer* performer)
    {
        HDC__** waveDC = (HDC__**)((byte*)performer + 1364);
        HDC__** informationDC = (HDC__**)((byte*)performer + 1368);
        *informationDC = null;
        *waveDC = null;
        *waveDC = CreateCompatibleDC(null);
        *informationDC = CreateCompatibleDC(null);
        // If either creation failed, the one that succeeded is deleted. The performer therefore
        // holds both DCs or neither, and the select and restore methods check for both.
        if (*waveDC == null || *informationDC == null)
        {
            if (*waveDC != null)
            {
                DeleteDC(*waveDC);
                *waveDC = null;
            }
            if (*informationDC != null)
            {
                DeleteDC(*informationDC);
                *informationDC = null;
            }
        }
    }

    internal static unsafe void CPerformer_SelectBitmaps(CPerformer* performer)
    {
        // Reads the handles that CPerformer_CreateDCs stored at 1364 and 1368. If only one DC
        // exists, nothing is selected.
        HDC__* waveDC = *(HDC__**)((byte*)performer + 1364);
        HDC__* informationDC = *(HDC__**)((byte*)performer + 1368);
        // Keeps the objects these DCs held before, so CPerformer_RestoreBitmaps can put them back. Calling this twice
        // without CPerformer_RestoreBitmaps in between overwrites the saved objects with the performer's own bitmaps.
        if (waveDC != null && informationDC != null)
        {
            *(void**)((byte*)performer + 1372) = SelectObject(waveDC, *(HBITMAP__**)((byte*)performer + 104));
            *(void**)((byte*)performer + 1376) = SelectObject(informationDC, *(HBITMAP__**)((byte*)performer + 108));
        }
    }

    internal static unsafe void CPerformer_RestoreBitmaps(CPerformer* performer)
    {
        HDC__* waveDC = *(HDC__**)((byte*)performer + 1364);
        HDC__* informationDC = *(HDC__**)((byte*)performer + 1368);
        // Uses the same both-present check as CPerformer_SelectBitmaps, so restoring runs in the
        // same cases where selecting could have run.
        if (waveDC != null && informationDC != null)
        {
            // Restores the saved objects so the performer's bitmaps are no longer selected into
            // these DCs. Do this before the DCs are deleted.
            SelectObject(waveDC, *(void**)((byte*)performer + 1372));
            SelectObject(informationDC, *(void**)((byte*)performer + 1376));
        }
    }

    internal static unsafe void kiw(CPerformer* performer)
    {
        *(int*)((byte*)performer + 20) = 0;
    }

    /// <summary>
    /// Sets the three ints at 112, 116 and 120 to -1 and clears the int at 16. kks reads that int
    /// at 16, and kkt and kku set it to 1 and 0.
    /// </summary>
    internal static unsafe void kju(CPerformer* performer)
    {
        *(int*)((byte*)performer + 120) = -1;
        *(int*)((byte*)performer + 116) = -1;
        *(int*)((byte*)performer + 112) = -1;
        *(int*)((byte*)performer + 16) = 0;
    }

    /// <summary>
    /// Both spans are stored with their lengths worked out as end minus start. For example (1000,
    /// 3000, 20, 420) stores the lengths 2000 and 400. The ends are not ordered, so a start after
    /// its end stores a negative length.
    /// </summary>
    internal static unsafe void CPerformer_SetRange(CPerformer* performer, int nWaveStart, int nWaveEnd, int nXStart, int nXEnd)
    {
        *(int*)((byte*)performer + 136) = nWaveStart;
        *(int*)((byte*)performer + 140) = nWaveEnd;
        *(int*)((byte*)performer + 144) = nWaveEnd - nWaveStart;
        *(int*)((byte*)performer + 148) = nXStart;
        *(int*)((byte*)performer + 152) = nXEnd;
        *(int*)((byte*)performer + 156) = nXEnd - nXStart;
    }

    /// <summary>
    /// Sets all six range values, the two lengths included, to -1 and clears the int at 12. A
    /// cleared range therefore has length -1, not 0.
    /// </summary>
    internal static unsafe void CPerformer_ClearRange(CPerformer* performer)
    {
        *(int*)((byte*)performer + 136) = -1;
        *(int*)((byte*)performer + 140) = -1;
        *(int*)((byte*)performer + 144) = -1;
        *(int*)((byte*)performer + 148) = -1;
        *(int*)((byte*)performer + 152) = -1;
        *(int*)((byte*)performer + 156) = -1;
        *(int*)((byte*)performer + 12) = 0;
    }

    /// <summary>
    /// Maps a sample index to a horizontal pixel offset: (index - value at 164) * (value at 36 -
    /// value at 28) / value at 172. For example, index 1500, start 1000, width 400 and 2000 give
    /// 500 * 400 / 2000 = 100. The product is truncated to int before the division, so the result
    /// is truncated twice toward zero. The value at 172 has to be non-zero for the result to mean
    /// anything.
    /// </summary>
    internal static unsafe int CPerformer_SampleIndexToX(CPerformer* performer, int nWaveSampleIndex)
    {
        // The start index comes from offset 164 and the width from the bounds at 28 and 36.
        // CPerformer_SetRange writes none of these.
        int sampleOffset = nWaveSampleIndex - *(int*)((byte*)performer + 164);
        int width = *(int*)((byte*)performer + 36) - *(int*)((byte*)performer + 28);
        // Converting through float keeps only 24 bits of precision, so offsets or products beyond
        // about 16.7 million lose their low digits.
        int scaled = (int)((double)(float)sampleOffset * (double)(float)width);
        // The division happens in floating point, so a zero at 172 gives infinity or NaN instead
        // of throwing. Converting that to int then gives an unspecified value.
        return (int)((double)(float)scaled / (double)(float)(*(int*)((byte*)performer + 172)));
    }

    internal static unsafe void CPerformer_SetTextOption(CPerformer* performer, int nTextOption)
    {
        // The xor-and-mask merge copies only the bits of nTextOption inside 0xF0 and keeps every
        // other bit. With the word 0x1234 and nTextOption 0x50, (0x50 ^ 0x1234) & 0xF0 is 0x60,
        // and 0x1234 ^ 0x60 gives 0x1254.
        int* options = (int*)((byte*)performer + 1360);
        *options = *options ^ (nTextOption ^ *options) & 0xF0;
    }

    internal static unsafe void CPerformer_SetPlayOption(CPerformer* performer, int nPlayOption)
    {
        // Same merge as CPerformer_SetTextOption, limited to the low nibble 0x0F.
        int* options = (int*)((byte*)performer + 1360);
        *options = *options ^ (nPlayOption ^ *options) & 0x0F;
    }

    internal static unsafe int CPerformer_GetTextOption(CPerformer* performer)
    {
        // The result stays in place, not shifted, so compare it against values in the 0xF0
        // position.
        return *(int*)((byte*)performer + 1360) & 0xF0;
    }

    /// <summary>
    /// The play field is the low nibble, so its in-place value is also its plain value, 0 to 15.
    /// </summary>
    internal static unsafe int CPerformer_GetPlayOption(CPerformer* performer)
    {
        return *(int*)((byte*)performer + 1360) & 0x0F;
    }

    /// <summary>
    /// Same merge for the bits 0xF00. The value has to be shifted already: passing 3 puts nothing
    /// in 0xF00, so the field becomes 0.
    /// </summary>
    internal static unsafe void CPerformer_SetRecordOption(CPerformer* performer, int nRecordOption)
    {
        int* options = (int*)((byte*)performer + 1360);
        *options = *options ^ (nRecordOption ^ *options) & 0xF00;
    }

    /// <summary>
    /// Returns the field in place, for example 0x300 rather than 3.
    /// </summary>
    internal static unsafe int CPerformer_GetRecordOption(CPerformer* performer)
    {
        return *(int*)((byte*)performer + 1360) & 0xF00;
    }

    /// <summary>
    /// Same merge for 0xF000, the top nibble of the low 16 bits. Bits above 0xFFFF change only
    /// through CPerformer_SetOptions.
    /// </summary>
    internal static unsafe void kki(CPerformer* performer, int nOption)
    {
        int* options = (int*)((byte*)performer + 1360);
        *options = *options ^ (nOption ^ *options) & 0xF000;
    }

    internal static unsafe int kkj(CPerformer* performer)
    {
        return *(int*)((byte*)performer + 1360) & 0xF000;
    }

    /// <summary>
    /// Replaces the whole word, so every nibble field and any higher bits change at once.
    /// CPerformer_GetOptions returns the same word without a mask.
    /// </summary>
    internal static unsafe void CPerformer_SetOptions(CPerformer* performer, int nOption)
    {
        *(int*)((byte*)performer + 1360) = nOption;
    }

    internal static unsafe int CPerformer_GetOptions(CPerformer* performer)
    {
        return *(int*)((byte*)performer + 1360);
    }

    internal static unsafe void CPerformer_SetName(CPerformer* performer, ATL.bg* strName)
    {
        ppe((ATL.bg*)((byte*)performer + 24), strName);
    }

    /// <summary>
    /// CStudentPerformer_GetGrader reads this pointer back at 1328 and adds a fixed grader offset
    /// to it.
    /// </summary>
    internal static unsafe void CPerformer_SetLanguageOption(CPerformer* performer, CLanguageOption* LanguageOption)
    {
        *(CLanguageOption**)((byte*)performer + 1328) = LanguageOption;
    }

    /// <summary>
    /// kks, kkt and kku read the int at 16, set it to 1 and clear it. kju also clears the same int.
    /// </summary>
    internal static unsafe int kks(CPerformer* performer)
    {
        return *(int*)((byte*)performer + 16);
    }

    internal static unsafe void kkt(CPerformer* performer)
    {
        *(int*)((byte*)performer + 16) = 1;
    }

    internal static unsafe void kku(CPerformer* performer)
    {
        *(int*)((byte*)performer + 16) = 0;
    }

    internal static unsafe void CStudentPerformer_SetMean(CStudentPerformer* student, uint dwMean)
    {
        *(uint*)((byte*)student + 1400) = dwMean;
    }

    internal static unsafe int klg(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1392);
    }

    /// <summary>
    /// Stores the teacher performer pointer as given at 1408. Nothing here reads it back.
    /// </summary>
    internal static unsafe void CStudentPerformer_SetTeacherPerformer(CStudentPerformer* student, CTeacherPerformer* pTeacherPerformer)
    {
        *(CTeacherPerformer**)((byte*)student + 1408) = pTeacherPerformer;
    }

    /// <summary>
    /// klt through klx copy five color values into consecutive ints from 1644 to 1660, after the
    /// base performer's colors at 180 to 196.
    /// </summary>
    internal static unsafe void klt(CStudentPerformer* student, uint* color)
    {
        *(uint*)((byte*)student + 1644) = *color;
    }

    internal static unsafe void klu(CStudentPerformer* student, uint* color)
    {
        *(uint*)((byte*)student + 1648) = *color;
    }

    internal static unsafe void klv(CStudentPerformer* student, uint* color)
    {
        *(uint*)((byte*)student + 1652) = *color;
    }

    internal static unsafe void klw(CStudentPerformer* student, uint* color)
    {
        *(uint*)((byte*)student + 1656) = *color;
    }

    internal static unsafe void klx(CStudentPerformer* student, uint* color)
    {
        *(uint*)((byte*)student + 1660) = *color;
    }

    /// <summary>
    /// Sets the five ints from 1664 to 1680 to -1; these are the values klz through kmd return. The
    /// next four ints, 1684 to 1696, are not changed.
    /// </summary>
    internal static unsafe void kly(CStudentPerformer* student)
    {
        *(int*)((byte*)student + 1664) = -1;
        *(int*)((byte*)student + 1668) = -1;
        *(int*)((byte*)student + 1672) = -1;
        *(int*)((byte*)student + 1676) = -1;
        *(int*)((byte*)student + 1680) = -1;
    }

    internal static unsafe int klz(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1664);
    }

    internal static unsafe int kma(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1668);
    }

    internal static unsafe int kmb(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1672);
    }

    internal static unsafe int kmc(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1676);
    }

    internal static unsafe int kmd(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1680);
    }

    /// <summary>
    /// kme, kmg, kmf and kmh read 1684, 1688, 1692 and 1696 in that offset order, so kmg comes
    /// before kmf in memory.
    /// </summary>
    internal static unsafe int kme(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1684);
    }

    internal static unsafe int kmf(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1692);
    }

    internal static unsafe int kmg(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1688);
    }

    internal static unsafe int kmh(CStudentPerformer* student)
    {
        return *(int*)((byte*)student + 1696);
    }

    internal static unsafe void CStudentPerformer_Init(CStudentPerformer* student, void* pParentDlg, CDC* pmemDC, CDC* pmemBackupDC, COWaveOut* pWaveOut, byte byType, CFont* fontPhoneme)
    {
        // The student object is passed as a CPerformer, so the base fields share the same offsets.
        // The phoneme font is the only extra field set here.
        CPerformer_Init((CPerformer*)student, pParentDlg, pmemDC, pmemBackupDC, pWaveOut, byType);
        *(CFont**)((byte*)student + 1348) = fontPhoneme;
    }

    /// <summary>
    /// The save directory string at 1404 lies between the int that CStudentPerformer_SetMean writes
    /// at 1400 and the teacher pointer at 1408.
    /// </summary>
    internal static unsafe void CStudentPerformer_SetSaveDirectory(CStudentPerformer* student, ATL.bg* strSaveDirectory)
    {
        ppe((ATL.bg*)((byte*)student + 1404), strSaveDirectory);
    }

    /// <returns>
    /// The first '|' in the string, or its terminating zero when there is none.
    /// </returns>
    internal static unsafe sbyte* FindDelimiter(sbyte* szIn)
    {
        // Steps by whole multibyte characters through _mbsinc, so a trail byte that equals '|' is
        // not taken as a delimiter.
        sbyte* cursor = szIn;
        // For "ab|cd" the loop stops on the bar at index 2, and for "abc" on the terminating zero
        // at index 3. The caller tells the two cases apart by the byte returned. _mbsinc follows
        // the current multibyte code page, so the locale decides which bytes count as lead bytes.
        while (*cursor != 0 && *cursor != (sbyte)'|')
        {
            cursor = (sbyte*)_mbsinc((byte*)cursor);
        }
        return cursor;
    }

    /// <returns>
    /// Copies the input without its |...| sections. Returns true when szIn is null,
    /// false when only szOut is null.
    /// </returns>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RemoveDelimitedSections(sbyte* szIn, sbyte* szOut)
    {
        if (szIn == null)
        {
            if (szOut != null)
            {
                *szOut = 0;
            }
            return true;
        }
        if (szOut == null)
        {
            return false;
        }
        // Removes each section from a '|' through the next '|', both bars included. "ab|cd|ef"
        // becomes "abef". An unmatched '|' drops the rest of the string, so "ab|cd" becomes "ab".
        // The output is never longer than the input, so szOut needs room for the input length plus
        // one.
        sbyte* source = szIn;
        sbyte* target = szOut;
        while (*source != 0)
        {
            if (*source == (sbyte)'|')
            {
                // The search for the closing bar starts just past the opening one. An empty
                // section such as "||x" closes at once: source moves to index 2, and the output is
                // "x".
                sbyte* marker = source + 1;
                // Uses the same multibyte stepping as FindDelimiter, so a bar that is a trail byte
                // does not close the section.
                while (*marker != 0 && *marker != (sbyte)'|')
                {
                    marker = (sbyte*)_mbsinc((byte*)marker);
                }
                // Steps past the closing '|', or stops at the terminator when there is none.
                source = *marker == 0 ? marker : marker + 1;
            }
            else
            {
                // _mbsinc moves one byte past a single-byte character and two bytes past a lead
                // byte with its trail, so the inner loop copies one or two bytes.
                sbyte* next = (sbyte*)_mbsinc((byte*)source);
                // Copies every byte of one multibyte character so a lead byte is never split from
                // its trail byte.
                while (source != next)
                {
                    *target = *source;
                    target++;
                    source++;
                }
            }
        }
        *target = 0;
        return true;
    }

    /// <returns>The grader base corresponding to the current part type.</returns>
    internal static unsafe CGraderBase* CStudentPerformer_GetGrader(CStudentPerformer* student)
    {
        // Part types 1 and 2 map to the same grader at offset 3432. Type 0 and any unknown type
        // map to the grader at 168.
        int partType = qak((COAudioWave*)((byte*)student + 212));
        // The part type comes from qak on the wave member embedded at 212. The option pointer is
        // the one CPerformer_SetLanguageOption stored at 1328. Each result is an address inside
        // that option object, the same addresses kia, kib and kif compute.
        byte* languageOption = *(byte**)((byte*)student + 1328);
        if (partType == 1)
        {
            return (CGraderBase*)(languageOption + 3432);
        }
        if (partType == 2)
        {
            return (CGraderBase*)(languageOption + 3432);
        }
        if (partType == 0)
        {
            return (CGraderBase*)(languageOption + 168);
        }
        // Only type 3 picks the grader at 40712.
        if (partType == 3)
        {
            return (CGraderBase*)(languageOption + 40712);
        }
        return (CGraderBase*)(languageOption + 168);
    }

    /// <summary>
    /// The HDC is read from offset 4 of the CDC object. Rectangle leaves out the right and bottom
    /// edges, so a RECT of (0, 0, 10, 5) covers columns 0 to 9 and rows 0 to 4.
    /// </summary>
    internal static unsafe int CDC_Rectangle(CDC* dc, tagRECT* lpRect)
    {
        // The RECT fields are read in order left, top, right, bottom. The shape is outlined with
        // the current pen and filled with the current brush.
        return Rectangle(
            *(HDC__**)((byte*)dc + 4),
            *(int*)lpRect,
            *(int*)((byte*)lpRect + 4),
            *(int*)((byte*)lpRect + 8),
            *(int*)((byte*)lpRect + 12));
    }

    internal static unsafe int CRgn_CreateRectRgnIndirect(CRgn* region, tagRECT* lpRect)
    {
        // If region creation fails, the null handle is still passed to pov.
        return pov((CGdiObject*)region, (void*)CreateRectRgnIndirect(lpRect));
    }

    /// <summary>
    /// Setting the ID also raises the flag at 48 that CSystemProfile_HasSessionID returns.
    /// CSystemProfile_ClearFlags lowers that flag again without touching the string.
    /// </summary>
    internal static unsafe void CSystemProfile_SetSessionID(CSystemProfile* profile, ATL.bg* strSessionID)
    {
        ppe((ATL.bg*)((byte*)profile + 4), strSessionID);
        *(int*)((byte*)profile + 48) = 1;
    }

    internal static unsafe void CSystemProfile_SetSessionControlTimeInterval(CSystemProfile* profile, int nSessionControlTimeInterval)
    {
        *(int*)((byte*)profile + 12) = nSessionControlTimeInterval;
    }

    internal static unsafe int CSystemProfile_GetSessionControlTimeInterval(CSystemProfile* profile)
    {
        return *(int*)((byte*)profile + 12);
    }

    /// <summary>
    /// nIndex is not checked. Indices 0..7 fall in the block that CSystemProfile_ClearFlags clears. Index 8 lands on
    /// offset 48, the session flag that CSystemProfile_SetSessionID sets.
    /// </summary>
    internal static unsafe void CSystemProfile_SetFlag(CSystemProfile* profile, int nIndex, int bValue)
    {
        ((int*)((byte*)profile + 16))[nIndex] = bValue;
    }

    /// <summary>
    /// Uses the same unchecked indexing as CSystemProfile_SetFlag, so index 8 returns the session
    /// flag, the same value CSystemProfile_HasSessionID gives.
    /// </summary>
    internal static unsafe int CSystemProfile_GetFlag(CSystemProfile* profile, int nIndex)
    {
        return ((int*)((byte*)profile + 16))[nIndex];
    }

    internal static unsafe void CSystemProfile_SetWebServiceURL(CSystemProfile* profile, ATL.bg* strWebServiceURL)
    {
        ppe((ATL.bg*)((byte*)profile + 8), strWebServiceURL);
    }

    /// <summary>
    /// Zeroes offsets 16 to 48, which are flag indices 0 to 8, the session flag included.
    /// Afterwards the ID string can still be set while CSystemProfile_HasSessionID reports 0.
    /// </summary>
    internal static unsafe void CSystemProfile_ClearFlags(CSystemProfile* profile)
    {
        *(int*)((byte*)profile + 16) = 0;
        *(int*)((byte*)profile + 20) = 0;
        *(int*)((byte*)profile + 24) = 0;
        *(int*)((byte*)profile + 28) = 0;
        *(int*)((byte*)profile + 32) = 0;
        *(int*)((byte*)profile + 36) = 0;
        *(int*)((byte*)profile + 40) = 0;
        *(int*)((byte*)profile + 44) = 0;
        *(int*)((byte*)profile + 48) = 0;
    }

    internal static unsafe int CSystemProfile_HasSessionID(CSystemProfile* profile)
    {
        return *(int*)((byte*)profile + 48);
    }

    /// <returns>The assigned-to object.</returns>
    internal static unsafe CTeacherInfo* CTeacherInfo_Assign(CTeacherInfo* info, CTeacherInfo* Copy)
    {
        // Self-assignment returns early, so a string is never copied onto itself.
        if (Copy == info)
        {
            return info;
        }
        // Copies the name at 4 first and then the ID at 8. Nothing at offset 0 is copied.
        ppe((ATL.bg*)((byte*)info + 4), (ATL.bg*)((byte*)Copy + 4));
        ppe((ATL.bg*)((byte*)info + 8), (ATL.bg*)((byte*)Copy + 8));
        return info;
    }

    internal static unsafe int CTeacherInfo_Equals(CTeacherInfo* info, CTeacherInfo* Compare)
    {
        // Comparing an object with itself returns 1 without calling pqa.
        if (Compare == info)
        {
            return 1;
        }
        // A non-zero pqa result on the name returns 0 without checking the ID. The IDs are
        // compared only when the names match.
        if (pqa((ATL.bg*)((byte*)info + 4), ppc((ATL.df*)((byte*)Compare + 4))) != 0)
        {
            return 0;
        }
        // Returns 1 only when pqa also gives 0 for the IDs, so a match needs a zero result for
        // both strings.
        return pqa((ATL.bg*)((byte*)info + 8), ppc((ATL.df*)((byte*)Compare + 8))) == 0 ? 1 : 0;
    }

    internal static unsafe void CTeacherInfo_SetTeacherName(CTeacherInfo* info, ATL.bg* strTeacherName)
    {
        ppe((ATL.bg*)((byte*)info + 4), strTeacherName);
    }

    internal static unsafe void CTeacherInfo_SetTeacherID(CTeacherInfo* info, ATL.bg* strTeacherID)
    {
        ppe((ATL.bg*)((byte*)info + 8), strTeacherID);
    }

    internal static unsafe int knw(CTeacherProfile* profile)
    {
        return *(int*)((byte*)profile + 8);
    }

    internal static unsafe void CTeacherProfile_SetTeacherURLTemplet(CTeacherProfile* profile, ATL.bg* strTeacherURLTemplet)
    {
        ppe((ATL.bg*)((byte*)profile + 32), strTeacherURLTemplet);
    }

    internal static unsafe void CTeacherProfile_SetType(CTeacherProfile* profile, int nType)
    {
        *(int*)((byte*)profile + 36) = nType;
    }

    internal static unsafe int CTeacherProfile_GetType(CTeacherProfile* profile)
    {
        return *(int*)((byte*)profile + 36);
    }

    internal static unsafe void CTeacherProfile_SetTimes(CTeacherProfile* profile, int nTimes)
    {
        *(int*)((byte*)profile + 44) = nTimes;
    }

    internal static unsafe int CTeacherProfile_HasTimesLeft(CTeacherProfile* profile)
    {
        // Reports whether any count remains. Only positive values count.
        return *(int*)((byte*)profile + 44) > 0 ? 1 : 0;
    }

    /// <summary>
    /// There is no lower bound, so a count of 0 becomes -1. CTeacherProfile_HasTimesLeft still
    /// reports that as none left.
    /// </summary>
    internal static unsafe void CTeacherProfile_DecrementTimes(CTeacherProfile* profile)
    {
        *(int*)((byte*)profile + 44) -= 1;
    }

    internal static unsafe void CTeacherProfile_SetURL(CTeacherProfile* profile, ATL.bg* strURL)
    {
        ppe((ATL.bg*)((byte*)profile + 40), strURL);
    }

    internal static unsafe void CTeacherProfile_SetComboBox(CTeacherProfile* profile, CComboBox* pCombo)
    {
        *(CComboBox**)((byte*)profile + 28) = pCombo;
    }

    /// <summary>
    /// The account ID string is at offset 0, so the profile pointer itself is passed to ppe as the
    /// string member.
    /// </summary>
    internal static unsafe void CStudentProfile_SetAccountID(CStudentProfile* profile, ATL.bg* strAccountID)
    {
        ppe((ATL.bg*)profile, strAccountID);
    }

    internal static unsafe void CStudentProfile_SetUserName(CStudentProfile* profile, ATL.bg* strUserName)
    {
        ppe((ATL.bg*)((byte*)profile + 4), strUserName);
    }

    internal static unsafe void CStudentProfile_SetNickName(CStudentProfile* profile, ATL.bg* strNickName)
    {
        ppe((ATL.bg*)((byte*)profile + 8), strNickName);
    }

    internal static unsafe void CStudentProfile_SetTimes(CStudentProfile* profile, int nTimes)
    {
        *(int*)((byte*)profile + 12) = nTimes;
    }

    internal static unsafe int CStudentProfile_GetTimes(CStudentProfile* profile)
    {
        return *(int*)((byte*)profile + 12);
    }

    internal static unsafe int CStudentProfile_HasTimesLeft(CStudentProfile* profile)
    {
        // Same rule as CTeacherProfile_HasTimesLeft: zero and negative counts give 0.
        return *(int*)((byte*)profile + 12) > 0 ? 1 : 0;
    }

    /// <summary>
    /// Like the teacher version there is no lower bound, so 0 becomes -1 and stays counted as none
    /// left.
    /// </summary>
    internal static unsafe void CStudentProfile_DecrementTimes(CStudentProfile* profile)
    {
        *(int*)((byte*)profile + 12) -= 1;
    }

    /// <summary>
    /// Sets the count to 999, so CStudentProfile_HasTimesLeft returns 1 until 999 calls to
    /// CStudentProfile_DecrementTimes have run.
    /// </summary>
    internal static unsafe void koy(CStudentProfile* profile)
    {
        *(int*)((byte*)profile + 12) = 999;
    }

    /// <summary>
    /// All three combo helpers read the window handle from offset 32 of the combo object. This one
    /// ignores the SendMessageA result.
    /// </summary>
    internal static unsafe void CComboBox_ResetContent(CComboBox* combo)
    {
        const uint CB_RESETCONTENT = 0x014B;
        SendMessageA(*(HWND__**)((byte*)combo + 32), CB_RESETCONTENT, 0u, 0);
    }

    internal static unsafe int CComboBox_SetCurSel(CComboBox* combo, int nSelect)
    {
        const uint CB_SETCURSEL = 0x014E;
        // Passing -1 clears the selection. An index out of range returns CB_ERR.
        return SendMessageA(*(HWND__**)((byte*)combo + 32), CB_SETCURSEL, (uint)nSelect, 0);
    }

    internal static unsafe int CComboBox_InsertString(CComboBox* combo, int nIndex, sbyte* lpszString)
    {
        const uint CB_INSERTSTRING = 0x014A;
        // Passing -1 appends at the end. The list is not re-sorted. The return value is the new
        // item's index, or CB_ERR / CB_ERRSPACE.
        return SendMessageA(*(HWND__**)((byte*)combo + 32), CB_INSERTSTRING, (uint)nIndex, (int)lpszString);
    }

    /// <summary>
    /// CStudentProfile_SetRequired and kqr store their flags as given at 16 and 20, just after the
    /// count at 12.
    /// </summary>
    internal static unsafe void CStudentProfile_SetRequired(CStudentProfile* profile, int bRequied)
    {
        *(int*)((byte*)profile + 16) = bRequied;
    }

    internal static unsafe void kqr(CStudentProfile* profile, int bFlag)
    {
        *(int*)((byte*)profile + 20) = bFlag;
    }

    internal static unsafe void ORALCONTEST_Destruct(ORALCONTEST* contest)
    {
        // The pointer is nulled after ppq so a later call will not pass the same pointer again.
        ppq(*(void**)contest);
        *(void**)contest = null;
    }

    /// <returns>The given object.</returns>
    internal static unsafe void* CAutoUpdateInfo_DeletingDestructor(CAutoUpdateInfo* updateInfo, uint flags)
    {
        // kqu always runs. The memory itself is freed only when bit 0 of flags is set, and then
        // the returned pointer must not be used.
        kqu(updateInfo);
        if ((flags & 1u) != 0u)
        {
            delete(updateInfo);
        }
        return updateInfo;
    }

    /// <summary>
    /// The action name is at offset 0 and the parameter at 4. This is why CRequestActionArray_Add
    /// can treat each 8-byte slot as one action.
    /// </summary>
    internal static unsafe void CRequestAction_SetActionName(CRequestAction* action, ATL.bg* strActionName)
    {
        ppe((ATL.bg*)action, strActionName);
    }

    internal static unsafe void CRequestAction_SetActionParameter(CRequestAction* action, void* pActionParameter)
    {
        *(void**)((byte*)action + 4) = pActionParameter;
    }

    internal static unsafe void* CRequestAction_GetActionParameter(CRequestAction* action)
    {
        return *(void**)((byte*)action + 4);
    }

    /// <returns>The given object.</returns>
    internal static unsafe CRequestActionArray* CRequestActionArray_Construct(CRequestActionArray* array)
    {
        *(int*)array = 0;
        *(void**)((byte*)array + 4) = null;
        *(int*)((byte*)array + 8) = 0;
        // The buffer pointer starts null, so CRequestActionArray_Add needs a buffer stored at 4
        // before its first call. The int at 8 is the next slot to fill.
        return array;
    }

    /// <summary>
    /// Returns the int at 0, which CRequestActionArray_Add does not change. The number of added
    /// slots is the int at 8.
    /// </summary>
    internal static unsafe int krh(CRequestActionArray* array)
    {
        return *(int*)array;
    }

    internal static unsafe void CRequestActionArray_Add(CRequestActionArray* array, ATL.bg* strActionName, void* pActionParameter)
    {
        // Each slot is 8 bytes, with the name at 0 and the parameter at 4. The next-slot index 3
        // gives byte offset 24. Nothing checks the index against the buffer's size.
        CRequestAction* slot = (CRequestAction*)(*(byte**)((byte*)array + 4) + *(int*)((byte*)array + 8) * 8);
        // The index at 8 moves on only after both the name and the parameter are written, so the
        // next call fills the following slot.
        CRequestAction_SetActionName(slot, strActionName);
        CRequestAction_SetActionParameter(slot, pActionParameter);
        *(int*)((byte*)array + 8) += 1;
    }

    /// <summary>
    /// Index 2 reads the pointer 20 bytes into the buffer (2 * 8 + 4), which is the parameter half
    /// of the third slot.
    /// </summary>
    internal static unsafe void* CRequestActionArray_GetActionParameter(CRequestActionArray* array, int nIndex)
    {
        // nIndex is not checked against either counter.
        return CRequestAction_GetActionParameter((CRequestAction*)(*(byte**)((byte*)array + 4) + nIndex * 8));
    }

    /// <returns>The assigned-to object.</returns>
    internal static unsafe CWebAction* CWebAction_Assign(CWebAction* webAction, CWebAction* Copy)
    {
        // Self-assignment returns at once. Otherwise the order at 4 is copied, then the four
        // strings at 8, 12, 16 and 20 in offset order. Offset 0 is left alone.
        if (webAction == Copy)
        {
            return webAction;
        }
        *(int*)((byte*)webAction + 4) = *(int*)((byte*)Copy + 4);
        ppe((ATL.bg*)((byte*)webAction + 8), (ATL.bg*)((byte*)Copy + 8));
        ppe((ATL.bg*)((byte*)webAction + 12), (ATL.bg*)((byte*)Copy + 12));
        ppe((ATL.bg*)((byte*)webAction + 16), (ATL.bg*)((byte*)Copy + 16));
        ppe((ATL.bg*)((byte*)webAction + 20), (ATL.bg*)((byte*)Copy + 20));
        return webAction;
    }

    internal static unsafe void CWebAction_SetOrder(CWebAction* webAction, int nOrder)
    {
        *(int*)((byte*)webAction + 4) = nOrder;
    }

    internal static unsafe int CWebAction_GetOrder(CWebAction* webAction)
    {
        return *(int*)((byte*)webAction + 4);
    }

    /// <summary>
    /// The four string setters write the same members that CWebAction_Assign copies: action name at
    /// 8, auto data at 12, client data at 16 and service URL at 20.
    /// </summary>
    internal static unsafe void CWebAction_SetActionName(CWebAction* webAction, ATL.bg* strActionName)
    {
        ppe((ATL.bg*)((byte*)webAction + 8), strActionName);
    }

    internal static unsafe void CWebAction_SetAutoData(CWebAction* webAction, ATL.bg* strAutoData)
    {
        ppe((ATL.bg*)((byte*)webAction + 12), strAutoData);
    }

    internal static unsafe void CWebAction_SetClientData(CWebAction* webAction, ATL.bg* strClientData)
    {
        ppe((ATL.bg*)((byte*)webAction + 16), strClientData);
    }

    internal static unsafe void CWebAction_SetWebServiceURL(CWebAction* webAction, ATL.bg* strWebServiceURL)
    {
        ppe((ATL.bg*)((byte*)webAction + 20), strWebServiceURL);
    }

    /// <summary>
    /// As with CRequestAction, the name string is at offset 0 of the client action.
    /// </summary>
    internal static unsafe void CClientAction_SetActionName(CClientAction* clientAction, ATL.bg* strActionName)
    {
        ppe((ATL.bg*)clientAction, strActionName);
    }

    /// <returns>Always TRUE.</returns>
    internal static unsafe int CWebManager_AddWebAction(CWebManager* manager, CWebAction* webAction)
    {
        // The list at offset 56 has to be set through CWebManager_SetWebActionList first. The return value does not reflect
        // what kvt did.
        kvt(*(je**)((byte*)manager + 56), webAction);
        return 1;
    }

    /// <summary>
    /// The manager stores these pointers as given, without copying: system profile at 44, teacher
    /// at 48, student at 52, web actions at 56, client actions at 60 and request array at 64.
    /// </summary>
    internal static unsafe void CWebManager_SetWebActionList(CWebManager* manager, je* pWebActionList)
    {
        *(je**)((byte*)manager + 56) = pWebActionList;
    }

    internal static unsafe void CWebManager_SetTeacherProfile(CWebManager* manager, CTeacherProfile* pTeacherProfile)
    {
        *(CTeacherProfile**)((byte*)manager + 48) = pTeacherProfile;
    }

    internal static unsafe void CWebManager_SetStudentProfile(CWebManager* manager, CStudentProfile* pStudentProfile)
    {
        *(CStudentProfile**)((byte*)manager + 52) = pStudentProfile;
    }

    internal static unsafe void CWebManager_SetSystemProfile(CWebManager* manager, CSystemProfile* pSystemProfile)
    {
        *(CSystemProfile**)((byte*)manager + 44) = pSystemProfile;
    }

    internal static unsafe void CWebManager_SetClientActionList(CWebManager* manager, jf* pClientActionList)
    {
        *(jf**)((byte*)manager + 60) = pClientActionList;
    }

    internal static unsafe void CWebManager_SetRequestActionArray(CWebManager* manager, CRequestActionArray* pRequestActionArray)
    {
        *(CRequestActionArray**)((byte*)manager + 64) = pRequestActionArray;
    }

    internal static unsafe void* ORALCONTEST_DeletingDestructor(ORALCONTEST* contest, uint flags)
    {
        // Same pattern as CAutoUpdateInfo_DeletingDestructor: the contained pointer is released and nulled, and the object is
        // freed only when bit 0 of flags is set.
        ppq(*(void**)contest);
        *(void**)contest = null;
        if ((flags & 1u) != 0u)
        {
            delete(contest);
        }
        return contest;
    }

    /// <summary>
    /// A null pointer is stored in every case. A non-zero argument then raises a COM error through
    /// _com_issue_error, which throws, so the return is reached only when the argument is 0.
    /// </summary>
    internal static unsafe rk* rk_Construct(rk* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    internal static unsafe MSXML2.IXMLDOMNode* rk_Dereference(rk* smartPtr)
    {
        MSXML2.IXMLDOMNode* node = *(MSXML2.IXMLDOMNode**)smartPtr;
        // Raises a COM error through _com_issue_error instead of returning null, so callers need
        // no separate null check.
        if (node == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return node;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rk_IsNotNull(rk* smartPtr)
    {
        // True when an interface pointer is held.
        return *(void**)smartPtr != null;
    }

    /// <summary>
    /// Same pattern as rk_Construct. The stored pointer is later read as an IXMLDOMNodeList by
    /// rj_Dereference.
    /// </summary>
    internal static unsafe rj* rj_Construct(rj* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Same null check as rk_Dereference. The pointer is returned as stored, with no AddRef call.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMNodeList* rj_Dereference(rj* smartPtr)
    {
        MSXML2.IXMLDOMNodeList* nodeList = *(MSXML2.IXMLDOMNodeList**)smartPtr;
        if (nodeList == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return nodeList;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rj_IsNotNull(rj* smartPtr)
    {
        return *(void**)smartPtr != null;
    }

    /// <summary>
    /// Same pattern as rk_Construct: null is stored first, then a non-zero argument raises the COM
    /// error.
    /// </summary>
    internal static unsafe ri* ri_Construct(ri* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Returns the stored IXMLDOMDocument pointer without an AddRef call, or raises the COM error
    /// when it is null.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMDocument* ri_Dereference(ri* smartPtr)
    {
        MSXML2.IXMLDOMDocument* document = *(MSXML2.IXMLDOMDocument**)smartPtr;
        if (document == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return document;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ri_IsNotNull(ri* smartPtr)
    {
        return *(void**)smartPtr != null;
    }

    /// <summary>
    /// Same pattern as rk_Construct, for the pointer that rl_Dereference reads as an
    /// IXMLDOMElement.
    /// </summary>
    internal static unsafe rl* rl_Construct(rl* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Same null check and error as the other _Dereference methods. The stored pointer itself is
    /// returned.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMElement* rl_Dereference(rl* smartPtr)
    {
        MSXML2.IXMLDOMElement* element = *(MSXML2.IXMLDOMElement**)smartPtr;
        if (element == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return element;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rl_IsNotNull(rl* smartPtr)
    {
        return *(void**)smartPtr != null;
    }

    /// <summary>
    /// Unlike the other _Construct methods, this takes no argument and cannot raise an error. It
    /// only stores null.
    /// </summary>
    internal static unsafe rm* rm_Construct(rm* smartPtr)
    {
        *(void**)smartPtr = null;
        return smartPtr;
    }

    /// <summary>
    /// The parse error pointer gets the same null check as the other holders. Use it only after
    /// something has stored a pointer.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMParseError* rm_Dereference(rm* smartPtr)
    {
        MSXML2.IXMLDOMParseError* parseError = *(MSXML2.IXMLDOMParseError**)smartPtr;
        if (parseError == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return parseError;
    }

    /// <returns>The number of elements in this vector.</returns>
    internal static unsafe uint rn_GetSize(std.rn* vector)
    {
        // The byte distance between the end and start pointers, divided by 4 because each element
        // is a 4-byte pointer. For example, 40 bytes gives 10.
        return (uint)((*(byte**)((byte*)vector + 16) - *(byte**)((byte*)vector + 12)) >> 2);
    }

    /// <returns>The address of the element at the given position.</returns>
    internal static unsafe ORALCONTEST** rn_GetAt(std.rn* vector, uint _Pos)
    {
        // An out-of-range position goes to the CRT invalid-parameter handler.
        if (_Pos >= rn_GetSize(vector))
        {
            _invalid_parameter_noinfo();
        }
        // Adds the position to the first-element pointer at offset 12. Each step moves by one
        // 4-byte pointer, so position 3 is 12 bytes in.
        return *(ORALCONTEST***)((byte*)vector + 12) + _Pos;
    }

    /// <summary>
    /// Same pattern as rk_Construct, for the pointer ro_Dereference returns as an IWebBrowser2.
    /// </summary>
    internal static unsafe ro* ro_Construct(ro* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Raises the same COM error when no browser pointer is stored, so callers can use the result
    /// directly.
    /// </summary>
    internal static unsafe SHDocVw.IWebBrowser2* ro_Dereference(ro* smartPtr)
    {
        SHDocVw.IWebBrowser2* browser = *(SHDocVw.IWebBrowser2**)smartPtr;
        if (browser == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return browser;
    }

    /// <summary>
    /// Same pattern as rk_Construct, for the pointer rp_Dereference returns as an IHTMLDocument3.
    /// </summary>
    internal static unsafe rp* rp_Construct(rp* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Returns the stored IHTMLDocument3 pointer without an AddRef call, or raises the COM error
    /// when it is null.
    /// </summary>
    internal static unsafe MSHTML.IHTMLDocument3* rp_Dereference(rp* smartPtr)
    {
        MSHTML.IHTMLDocument3* document = *(MSHTML.IHTMLDocument3**)smartPtr;
        if (document == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return document;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rp_IsNotNull(rp* smartPtr)
    {
        return *(void**)smartPtr != null;
    }

    /// <summary>
    /// Same pattern as rk_Construct, for the pointer rq_Dereference returns as an IHTMLElement.
    /// </summary>
    internal static unsafe rq* rq_Construct(rq* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Same null check as the other _Dereference methods. The pointer is returned as stored.
    /// </summary>
    internal static unsafe MSHTML.IHTMLElement* rq_Dereference(rq* smartPtr)
    {
        MSHTML.IHTMLElement* element = *(MSHTML.IHTMLElement**)smartPtr;
        if (element == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return element;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool rq_IsNotNull(rq* smartPtr)
    {
        return *(void**)smartPtr != null;
    }

    /// <summary>
    /// Same pattern as rk_Construct, for the pointer rr_Dereference returns as an IXMLHTTPRequest.
    /// </summary>
    internal static unsafe rr* rr_Construct(rr* smartPtr, int @null)
    {
        *(void**)smartPtr = null;
        if (@null != 0)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return smartPtr;
    }

    /// <summary>
    /// Raises the same COM error when no request pointer is stored, instead of returning null.
    /// </summary>
    internal static unsafe MSXML2.IXMLHTTPRequest* rr_Dereference(rr* smartPtr)
    {
        MSXML2.IXMLHTTPRequest* request = *(MSXML2.IXMLHTTPRequest**)smartPtr;
        if (request == null)
        {
            _com_issue_error(unchecked((int)0x80004003));
        }
        return request;
    }
}
