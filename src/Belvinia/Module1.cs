/*
 * Reads and writes 32-bit fields at fixed byte offsets inside native objects, and drives the
 * controls of one CBelviniaDlg dialog through helpers such as qbo, ljp and pub. Small accessors
 * fill in language options (dictionaries, phoneme databases, system values), progress controls and
 * queues. The rest act on the dialog. Playback, recording and score-view flags are written by the
 * On...Finished and Mark... methods and read by the matching Is... and Wait methods, so both sides
 * must use the same offsets. The Disable... methods share one sequence: pass 0 to qbo for a fixed
 * set of controls, call ljp for four controls with sizes taken from stored rectangles, and stop
 * two timers. Replacement window procedures filter mouse messages before forwarding them to saved
 * procedures.
 */
namespace Belvinia;

using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Passes the error to ptx typed as std.exception*; the pointer cast leaves the address
    /// unchanged.
    /// </summary>
    internal static void ThrowBadWeakPtr(boost.bad_weak_ptr* error)
    {
        ptx((std.exception*)error);
        return;
    }

    internal static int GetAppValue(CBelviniaApp* app)
    {
        // Reads the 32-bit int at byte offset 812 of the app object, so app must point to a live
        // object of the expected layout.
        return *(int*)((nint)app + 812);
    }

    internal static int GetStageLevel(CStudentProfile* profile)
    {
        // Stage level and study day (next method) are adjacent ints at offsets 16 and 20 of the
        // same profile.
        return *(int*)((nint)profile + 16);
    }

    internal static int GetStudyDay(CStudentProfile* profile)
    {
        return *(int*)((nint)profile + 20);
    }

    /// <summary>
    /// The Ku, Ki and teacher-talk setters write pointer pairs at offsets 24/28, 32/36 and 40/44,
    /// with the dictionary first and the phoneme database second. Each pointer goes into a 32-bit
    /// field, so this layout holds only where pointers are 4 bytes wide.
    /// </summary>
    internal static void SetKuLanguageDictionary(CLanguageOption* option, CDictionary* Dict)
    {
        *(int*)((nint)option + 24) = (int)Dict;
        return;
    }

    internal static void SetKuLanguagePhonemes(CLanguageOption* option, CPhonemeDB* Phon)
    {
        *(int*)((nint)option + 28) = (int)Phon;
        return;
    }

    internal static void SetKiLanguageDictionary(CLanguageOption* option, CDictionary* Dict)
    {
        *(int*)((nint)option + 32) = (int)Dict;
        return;
    }

    internal static void SetKiLanguagePhonemes(CLanguageOption* option, CPhonemeDB* Phon)
    {
        *(int*)((nint)option + 36) = (int)Phon;
        return;
    }

    internal static void SetTeacherTalkDictionary(CLanguageOption* option, CDictionary* Dict)
    {
        *(int*)((nint)option + 40) = (int)Dict;
        return;
    }

    internal static void SetTeacherTalkPhonemes(CLanguageOption* option, CPhonemeDB* Phon)
    {
        *(int*)((nint)option + 44) = (int)Phon;
        return;
    }

    /// <summary>
    /// The level maximum sits at offset 16, just before the first dictionary pointer at 24.
    /// </summary>
    internal static int GetKuLanguageLevelMax(CLanguageOption* option)
    {
        return *(int*)((nint)option + 16);
    }

    /// <summary>
    /// The sentence settings form a separate block far into the object: phoneme system at 40664,
    /// sentence system at 40668, dictionary at 40672 and phoneme database at 40676.
    /// </summary>
    internal static void SetSentenceDictionary(CLanguageOption* option, CDictionary* Dict)
    {
        *(int*)((nint)option + 40672) = (int)Dict;
        return;
    }

    internal static void SetSentencePhonemes(CLanguageOption* option, CPhonemeDB* Phon)
    {
        *(int*)((nint)option + 40676) = (int)Phon;
        return;
    }

    internal static void SetSentenceSystem(CLanguageOption* option, int nSentenceSystem)
    {
        *(int*)((nint)option + 40668) = nSentenceSystem;
        return;
    }

    internal static void SetPhonemeSystem(CLanguageOption* option, int nPhonemeSystem)
    {
        *(int*)((nint)option + 40664) = nPhonemeSystem;
        return;
    }

    /// <summary>
    /// Reads the int at offset 208 and returns whatever qey maps it to, not the raw stored value.
    /// </summary>
    internal static int GetPerformerTypeValue(CPerformer* performer)
    {
        return qey(*(int*)((nint)performer + 208));
    }

    /// <summary>
    /// Stores only the option pointer, at offset 4 of the pool, so the option must stay alive for
    /// as long as the pool uses it.
    /// </summary>
    internal static void SetLanguageOption(CFlashOwvPool* pool, CLanguageOption* LanguageOption)
    {
        *(int*)((nint)pool + 4) = (int)LanguageOption;
        return;
    }

    /// <summary>
    /// Writes the control pointer at 20 and then sets the byte at 16 to 1; the byte is set on every
    /// call, even when PCtrl is null.
    /// </summary>
    internal static void AttachProgressCtrl(CFlashRecProgress* recProgress, CProgressCtrl* PCtrl)
    {
        *(int*)((nint)recProgress + 20) = (int)PCtrl;
        *(sbyte*)((nint)recProgress + 16) = 1;
        return;
    }

    /// <summary>
    /// Like SetLanguageOption, this keeps only the handler pointer, at offset 4 of the queue.
    /// </summary>
    internal static void SetFlashHandler(CFlashQue* queue, CFlashHandler* pFlashHandler)
    {
        *(int*)((nint)queue + 4) = (int)pFlashHandler;
        return;
    }

    /// <summary>
    /// The uint-to-int cast changes no bits, so a colour with the high bit set reads back unchanged
    /// through a uint cast.
    /// </summary>
    internal static void SetBackgroundColor(CProgress* progress, uint clrBk)
    {
        *(int*)((nint)progress + 68) = (int)clrBk;
        return;
    }

    /// <summary>
    /// Reads the style word at offset 128, the same field that ModifyProgressStyle rewrites.
    /// </summary>
    internal static uint GetProgressStyle(CProgress* progress)
    {
        return (uint)*(int*)((nint)progress + 128);
    }

    /// <summary>
    /// Clears the dwRemove bits and then sets the dwAdd bits, so a bit named in both ends up set.
    /// Example: style 0x9 with dwRemove 0x3 and dwAdd 0x4 gives (0x9 &amp; ~0x3) | 0x4 = 0x8 | 0x4
    /// = 0xC.
    /// </summary>
    internal static void ModifyProgressStyle(CProgress* progress, uint dwRemove, uint dwAdd)
    {
        *(int*)((nint)progress + 128) = ~(int)dwRemove & *(int*)((nint)progress + 128) | (int)dwAdd;
        return;
    }

    internal static int CanChangePosition(CProgress* progress, int nOldPos, int nNewPos)
    {
        return 1;
    }

    internal static void OnPositionChanged(CProgress* progress, int nNewPos)
    {
        return;
    }

    /// <summary>
    /// Here ctrl points to the start of the window object. The progress part sits 84 bytes in. The
    /// window handle at offset 32 goes to InvalidateRect with a null rectangle and erase set, so
    /// the whole client area is redrawn for the new range.
    /// </summary>
    internal static void SetProgressRange(CProgressCtrlX* ctrl, int nLower, int nUpper)
    {
        naa((CProgress*)((nint)ctrl + 84), nLower, nUpper);
        InvalidateRect(*(int*)((nint)ctrl + 32), null, 1);
        return;
    }

    /// <summary>
    /// This method and the next two take ctrl as a pointer to the progress part instead, so they
    /// step back 84 bytes to reach the window object. Mixing the two pointer conventions would
    /// address the wrong memory.
    /// </summary>
    internal static uint GetWindowStyle(CProgressCtrlX* ctrl)
    {
        return qea((CWnd*)((nint)ctrl - 84));
    }

    internal static void ModifyWindowStyle(CProgressCtrlX* ctrl, uint dwRemove, uint dwAdd)
    {
        qgc((CWnd*)((nint)ctrl - 84), dwRemove, dwAdd, 0);
        // -52 is -84 + 32, which is the window handle at offset 32 of the window object, reached
        // from the progress-part pointer.
        InvalidateRect(*(int*)((nint)ctrl - 52), null, 1);
        return;
    }

    internal static void SetProgressPosition(CProgressCtrlX* ctrl, int nNewPos)
    {
        // Passes the object start (ctrl - 84) on to nbr; this method makes no InvalidateRect call
        // of its own, unlike the range and style setters.
        nbr((CProgressCtrlX*)((nint)ctrl - 84), nNewPos);
        return;
    }

    /// <summary>
    /// Sets the flag at 74616 that WaitForScoreViewUpdate polls and IsScoreViewUpdated returns;
    /// none of the methods here clear it.
    /// </summary>
    internal static void MarkScoreViewUpdated(CBelviniaDlg* dlg)
    {
        *(int*)((nint)dlg + 74616) = 1;
        return;
    }

    internal static int IsScoreViewUpdated(CBelviniaDlg* dlg)
    {
        return *(int*)((nint)dlg + 74616);
    }

    /// <summary>
    /// Any nonzero value at 74052 counts as finished. The bool is marshalled as one byte (U1), so
    /// native callers see 0 or 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPlaybackFinished(CBelviniaDlg* dlg)
    {
        int c;
        if (*(int*)((nint)dlg + 74052) == 0)
        {
            c = 0;
        }
        else
        {
            c = 1;
        }
        bool b = c != 0;
        return b;
    }

    /// <summary>
    /// Same pattern for the flag at 74056, which OnRecordingFinished sets.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRecordingFinished(CBelviniaDlg* dlg)
    {
        int c;
        if (*(int*)((nint)dlg + 74056) == 0)
        {
            c = 0;
        }
        else
        {
            c = 1;
        }
        bool b = c != 0;
        return b;
    }

    /// <summary>
    /// Same pattern for the flag at 74048; none of the methods here write it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModeEnabled(CBelviniaDlg* dlg)
    {
        int c;
        if (*(int*)((nint)dlg + 74048) == 0)
        {
            c = 0;
        }
        else
        {
            c = 1;
        }
        bool b = c != 0;
        return b;
    }

    /// <summary>
    /// Hands the teacher performer to kii through its CPerformer type; the cast keeps the address.
    /// </summary>
    internal static void DestroyPerformer(CTeacherPerformer* performer)
    {
        kii((CPerformer*)performer);
        return;
    }

    /// <summary>
    /// Runs khe on the recorder embedded at offset 284 and returns the same check pointer, so the
    /// call can be used inline.
    /// </summary>
    internal static DSFCHECK* CheckAudio(DSFCHECK* check)
    {
        khe((COAudioRecorder*)((nint)check + 284));
        return check;
    }

    internal static void CloseAudio(DSFCHECK* check)
    {
        // Uses the same embedded recorder at offset 284 as CheckAudio.
        khg((COAudioRecorder*)((nint)check + 284));
        return;
    }

    /// <summary>
    /// Binds each dialog control ID to the window object embedded at the given dialog offset.
    /// Offsets do not follow ID order: 1005 maps to 70132 and 1006 to 69884, and 1014 sits between
    /// 1011 and 1012 at 72116. Look up an offset here before reusing it elsewhere.
    /// </summary>
    internal static void DoDataExchange(CBelviniaDlg* dlg, CDataExchange* pDX)
    {
        // ID 1000 at offset 63592 is the browser object that the Presentation methods and
        // StopPresentation use.
        DDX_Control(pDX, 1000, (CWnd*)((nint)dlg + 63592));
        DDX_Control(pDX, 1002, (CWnd*)((nint)dlg + 63676));
        DDX_Control(pDX, 1008, (CWnd*)((nint)dlg + 67156));
        DDX_Control(pDX, 1013, (CWnd*)((nint)dlg + 67404));
        DDX_Control(pDX, 1015, (CWnd*)((nint)dlg + 67652));
        DDX_Control(pDX, 1016, (CWnd*)((nint)dlg + 67900));
        DDX_Control(pDX, 1017, (CWnd*)((nint)dlg + 68148));
        DDX_Control(pDX, 1018, (CWnd*)((nint)dlg + 68396));
        DDX_Control(pDX, 1019, (CWnd*)((nint)dlg + 68644));
        DDX_Control(pDX, 1020, (CWnd*)((nint)dlg + 68892));
        DDX_Control(pDX, 1003, (CWnd*)((nint)dlg + 69140));
        DDX_Control(pDX, 1004, (CWnd*)((nint)dlg + 69388));
        DDX_Control(pDX, 1006, (CWnd*)((nint)dlg + 69884));
        DDX_Control(pDX, 1005, (CWnd*)((nint)dlg + 70132));
        DDX_Control(pDX, 1021, (CWnd*)((nint)dlg + 69636));
        DDX_Control(pDX, 1024, (CWnd*)((nint)dlg + 70380));
        DDX_Control(pDX, 1025, (CWnd*)((nint)dlg + 70628));
        DDX_Control(pDX, 1022, (CWnd*)((nint)dlg + 71124));
        DDX_Control(pDX, 1023, (CWnd*)((nint)dlg + 70876));
        // IDs 1009, 1010, 1011, 1014 and 1012 are the five controls that EnableAnswerButtons and
        // DisableAnswerButtons switch together.
        DDX_Control(pDX, 1009, (CWnd*)((nint)dlg + 71372));
        DDX_Control(pDX, 1010, (CWnd*)((nint)dlg + 71620));
        DDX_Control(pDX, 1011, (CWnd*)((nint)dlg + 71868));
        DDX_Control(pDX, 1012, (CWnd*)((nint)dlg + 72364));
        DDX_Control(pDX, 1014, (CWnd*)((nint)dlg + 72116));
        DDX_Control(pDX, 1030, (CWnd*)((nint)dlg + 72612));
        DDX_Control(pDX, 1031, (CWnd*)((nint)dlg + 72844));
        DDX_Control(pDX, 1032, (CWnd*)((nint)dlg + 73076));
        DDX_Control(pDX, 1033, (CWnd*)((nint)dlg + 73308));
        DDX_Control(pDX, 1034, (CWnd*)((nint)dlg + 73540));
        DDX_Control(pDX, 1035, (CWnd*)((nint)dlg + 78040));
        // IDs 1161, 1158, 1159 and 1160 are the four controls that ljp resizes from the rectangles
        // at 78544, 78560, 78576 and 78592.
        DDX_Control(pDX, 1161, (CWnd*)((nint)dlg + 78124));
        DDX_Control(pDX, 1158, (CWnd*)((nint)dlg + 78224));
        DDX_Control(pDX, 1159, (CWnd*)((nint)dlg + 78324));
        DDX_Control(pDX, 1160, (CWnd*)((nint)dlg + 78424));
        DDX_Control(pDX, 1007, (CWnd*)((nint)dlg + 73868));
        DDX_Control(pDX, 1089, (CWnd*)((nint)dlg + 80660));
        DDX_Control(pDX, 1149, (CWnd*)((nint)dlg + 80744));
        DDX_Control(pDX, 1056, (CWnd*)((nint)dlg + 63228));
        DDX_Control(pDX, 1038, (CWnd*)((nint)dlg + 80896));
        DDX_Control(pDX, 1039, (CWnd*)((nint)dlg + 80996));
        DDX_Control(pDX, 1036, (CWnd*)((nint)dlg + 81096));
        DDX_Control(pDX, 1037, (CWnd*)((nint)dlg + 81196));
        return;
    }

    internal static AFX_MSGMAP* GetMessageMap(CBelviniaDlg* dlg)
    {
        return mgv();
    }

    internal static HICON__* GetIcon(CBelviniaDlg* dlg)
    {
        // The icon handle is kept as a 32-bit int at 67152 and widened back to a pointer here.
        return (HICON__*)*(int*)((nint)dlg + 67152);
    }

    /// <summary>
    /// Controls are switched off before kjn runs on the performer at 65616. One use is then
    /// deducted from the teacher profile at 67104 on every call, and UpdateButtonStates later
    /// checks that profile to decide whether IDs 1008 and 1013 get 1 again.
    /// </summary>
    internal static void PlayTeacher(CBelviniaDlg* dlg)
    {
        DisableControlsForTeacher(dlg);
        kjn((CPerformer*)((nint)dlg + 65616));
        CTeacherProfile_DecrementTimes((CTeacherProfile*)((nint)dlg + 67104));
        qfs((CWnd*)dlg);
        return;
    }

    /// <summary>
    /// Same sequence as PlayTeacher, except that the performer goes through kkv with the argument
    /// 0.7 instead of kjn; the use is still deducted.
    /// </summary>
    internal static void PlayTeacherSlow(CBelviniaDlg* dlg)
    {
        DisableControlsForTeacher(dlg);
        kkv((CTeacherPerformer*)((nint)dlg + 65616), 0.7);
        CTeacherProfile_DecrementTimes((CTeacherProfile*)((nint)dlg + 67104));
        qfs((CWnd*)dlg);
        return;
    }

    /// <summary>
    /// Passes 0 for control 68148 (ID 1017) before the shared disable step, then runs kjn on the
    /// student performer at 63904. No use is deducted here, unlike in the teacher methods.
    /// </summary>
    internal static void PlayStudent(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 68148), 0);
        DisableControlsForStudent(dlg);
        kjn((CPerformer*)((nint)dlg + 63904));
        qfs((CWnd*)dlg);
        return;
    }

    internal static void PresentationBack(CBelviniaDlg* dlg)
    {
        ozs((CWebBrowser2*)((nint)dlg + 63592));
        return;
    }

    internal static void PresentationForward(CBelviniaDlg* dlg)
    {
        ozt((CWebBrowser2*)((nint)dlg + 63592));
        return;
    }

    internal static void PresentationRefresh(CBelviniaDlg* dlg)
    {
        ozz((CWebBrowser2*)((nint)dlg + 63592));
        return;
    }

    /// <summary>
    /// After ozx on the browser and mkd on the dialog, passes 0 for the five answer controls, the
    /// same set DisableAnswerButtons handles, but skips the ljp and timer steps.
    /// </summary>
    internal static void StopPresentation(CBelviniaDlg* dlg)
    {
        ozx((CWebBrowser2*)((nint)dlg + 63592));
        mkd(dlg);
        qbo((CWnd*)((nint)dlg + 71372), 0);
        qbo((CWnd*)((nint)dlg + 71620), 0);
        qbo((CWnd*)((nint)dlg + 71868), 0);
        qbo((CWnd*)((nint)dlg + 72116), 0);
        qbo((CWnd*)((nint)dlg + 72364), 0);
        return;
    }

    /// <summary>
    /// When klg returns 0 the dialog goes to pub with 2; any nonzero result sends it to qfs
    /// instead.
    /// </summary>
    internal static void OnStudentPerformerState(CBelviniaDlg* dlg)
    {
        if (klg((CStudentPerformer*)((nint)dlg + 63904)) == 0)
        {
            pub((CWnd*)dlg, 2);
        }
        else
        {
            qfs((CWnd*)dlg);
        }
        return;
    }

    internal static void OnReservedCommand1(CBelviniaDlg* dlg)
    {
        return;
    }

    /// <summary>
    /// Only commands 1 and 2 are handled; any other value changes nothing. Enabling is also gated
    /// by the low bit of CSystemProfile_GetFlag on the system profile (flag 1 for command 2, flag 2
    /// for command 1), so Enable != 0 can still leave the button off. Disabling is unconditional.
    /// </summary>
    internal static void EnableCommandButton(CBelviniaDlg* dlg, int Command, int Enable)
    {
        if (Command == 2)
        {
            if (Enable != 0)
            {
                // Command 2 drives ID 1003 (offset 69140) and command 1 drives ID 1004 (offset
                // 69388), as bound in DoDataExchange.
                qbo((CWnd*)((nint)dlg + 69140), CSystemProfile_GetFlag((CSystemProfile*)((nint)dlg + 67008), 1) & 1);
            }
            else
            {
                qbo((CWnd*)((nint)dlg + 69140), 0);
            }
        }
        else if (Command == 1)
        {
            if (Enable != 0)
            {
                qbo((CWnd*)((nint)dlg + 69388), CSystemProfile_GetFlag((CSystemProfile*)((nint)dlg + 67008), 2) & 1);
            }
            else
            {
                qbo((CWnd*)((nint)dlg + 69388), 0);
            }
        }
        return;
    }

    internal static void OnReservedCommand2(CBelviniaDlg* dlg)
    {
        return;
    }

    internal static void OnReservedCommand3(CBelviniaDlg* dlg)
    {
        return;
    }

    /// <summary>
    /// Clears the int at 75136 and sets the flag at 74052 that IsPlaybackFinished reads.
    /// </summary>
    internal static void OnPlaybackFinished(CBelviniaDlg* dlg)
    {
        *(int*)((nint)dlg + 75136) = 0;
        *(int*)((nint)dlg + 74052) = 1;
        return;
    }

    /// <summary>
    /// Recording counterpart of OnPlaybackFinished: clears 75156 and sets the flag at 74056.
    /// </summary>
    internal static void OnRecordingFinished(CBelviniaDlg* dlg)
    {
        *(int*)((nint)dlg + 75156) = 0;
        *(int*)((nint)dlg + 74056) = 1;
        return;
    }

    /// <summary>
    /// Passes 1 for the five answer controls only; unlike DisableAnswerButtons, it does not call
    /// ljp for the four other controls.
    /// </summary>
    internal static void EnableAnswerButtons(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 71372), 1);
        qbo((CWnd*)((nint)dlg + 71620), 1);
        qbo((CWnd*)((nint)dlg + 71868), 1);
        qbo((CWnd*)((nint)dlg + 72116), 1);
        qbo((CWnd*)((nint)dlg + 72364), 1);
        return;
    }

    /// <summary>
    /// Besides passing 0 for the five answer controls, calls ljp for the controls at 78124, 78224,
    /// 78324 and 78424. Each gets the shared position stored at 80644 and 80648, plus a width and
    /// height from its own rectangle (right minus left, bottom minus top). A rectangle {10, 20, 60,
    /// 45} gives 50 by 25.
    /// </summary>
    internal static void DisableAnswerButtons(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 71372), 0);
        qbo((CWnd*)((nint)dlg + 71620), 0);
        qbo((CWnd*)((nint)dlg + 71868), 0);
        qbo((CWnd*)((nint)dlg + 72116), 0);
        qbo((CWnd*)((nint)dlg + 72364), 0);
        CRect* lockRect = (CRect*)((nint)dlg + 78544);
        ljp((CWnd*)((nint)dlg + 78124), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)lockRect + 8) - *(int*)lockRect, *(int*)((nint)lockRect + 12) - *(int*)((nint)lockRect + 4), 1);
        CRect* nextRect = (CRect*)((nint)dlg + 78560);
        ljp((CWnd*)((nint)dlg + 78224), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextRect + 8) - *(int*)nextRect, *(int*)((nint)nextRect + 12) - *(int*)((nint)nextRect + 4), 1);
        CRect* nextUpRect = (CRect*)((nint)dlg + 78576);
        ljp((CWnd*)((nint)dlg + 78324), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextUpRect + 8) - *(int*)nextUpRect, *(int*)((nint)nextUpRect + 12) - *(int*)((nint)nextUpRect + 4), 1);
        CRect* nextDownRect = (CRect*)((nint)dlg + 78592);
        ljp((CWnd*)((nint)dlg + 78424), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextDownRect + 8) - *(int*)nextDownRect, *(int*)((nint)nextDownRect + 12) - *(int*)((nint)nextDownRect + 4), 1);
        return;
    }

    internal static int IsReady(CBelviniaDlg* dlg)
    {
        return 1;
    }

    /// <summary>
    /// PostMessageA queues message 1025 with zero parameters to the dialog's window handle at
    /// offset 32, and returns without waiting for the message to be handled.
    /// </summary>
    internal static void PostLessonEnd(CBelviniaDlg* dlg, int bEnding)
    {
        PostMessageA(*(int*)((nint)dlg + 32), 1025, 0, 0);
        return;
    }

    internal static void OnMouseButton(CBelviniaDlg* dlg, uint nFlags, CPoint point)
    {
        pvi((CWnd*)dlg);
        return;
    }

    /// <summary>
    /// Returns at once if the flag at 74616 is already set; otherwise it polls every 50 ms with no
    /// timeout. Nothing in the loop sets the flag, so the method returns only after other code,
    /// such as MarkScoreViewUpdated, writes it concurrently. It must not be called from the path
    /// that is meant to set the flag.
    /// </summary>
    internal static void WaitForScoreViewUpdate(CBelviniaDlg* dlg)
    {
        if (*(int*)((nint)dlg + 74616) != 0)
        {
            return;
        }
        while (true)
        {
            Sleep(50);
            if (*(int*)((nint)dlg + 74616) != 0)
            {
                break;
            }
        }
        return;
    }

    /// <summary>
    /// Passes 0 for the main and answer controls, and calls ljp for the four controls as
    /// DisableAnswerButtons does. It then passes 0 to pub for the windows at 61856 and 62532 and
    /// stops the timers.
    /// </summary>
    internal static void DisableControlsForTeacher(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 73868), 0);
        qbo((CWnd*)((nint)dlg + 67156), 0);
        qbo((CWnd*)((nint)dlg + 67404), 0);
        qbo((CWnd*)((nint)dlg + 67652), 0);
        qbo((CWnd*)((nint)dlg + 67900), 0);
        qbo((CWnd*)((nint)dlg + 68148), 0);
        qbo((CWnd*)((nint)dlg + 71372), 0);
        qbo((CWnd*)((nint)dlg + 71620), 0);
        qbo((CWnd*)((nint)dlg + 71868), 0);
        qbo((CWnd*)((nint)dlg + 72116), 0);
        qbo((CWnd*)((nint)dlg + 72364), 0);
        CRect* lockRect = (CRect*)((nint)dlg + 78544);
        ljp((CWnd*)((nint)dlg + 78124), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)lockRect + 8) - *(int*)lockRect, *(int*)((nint)lockRect + 12) - *(int*)((nint)lockRect + 4), 1);
        CRect* nextRect = (CRect*)((nint)dlg + 78560);
        ljp((CWnd*)((nint)dlg + 78224), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextRect + 8) - *(int*)nextRect, *(int*)((nint)nextRect + 12) - *(int*)((nint)nextRect + 4), 1);
        CRect* nextUpRect = (CRect*)((nint)dlg + 78576);
        ljp((CWnd*)((nint)dlg + 78324), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextUpRect + 8) - *(int*)nextUpRect, *(int*)((nint)nextUpRect + 12) - *(int*)((nint)nextUpRect + 4), 1);
        CRect* nextDownRect = (CRect*)((nint)dlg + 78592);
        ljp((CWnd*)((nint)dlg + 78424), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextDownRect + 8) - *(int*)nextDownRect, *(int*)((nint)nextDownRect + 12) - *(int*)((nint)nextDownRect + 4), 1);
        pub((CWnd*)((nint)dlg + 61856), 0);
        pub((CWnd*)((nint)dlg + 62532), 0);
        // Each timer's active flag guards its KillTimer call and is cleared afterwards, so a
        // repeated call does not call KillTimer again for timer 678 or 679.
        if (*(int*)((nint)dlg + 63208) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 678);
            *(int*)((nint)dlg + 63208) = 0;
        }
        if (*(int*)((nint)dlg + 63212) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 679);
            *(int*)((nint)dlg + 63212) = 0;
        }
        return;
    }

    /// <summary>
    /// When knw reports more than 0, ID 1007 (73868) gets 0 if 63824 is nonzero and 1 otherwise.
    /// When knw is 0 or less, that control keeps its current state.
    /// </summary>
    internal static void UpdateButtonStates(CBelviniaDlg* dlg)
    {
        CTeacherProfile* teacherProfile = (CTeacherProfile*)((nint)dlg + 67104);
        if (knw(teacherProfile) > 0)
        {
            if (*(int*)((nint)dlg + 63824) != 0)
            {
                qbo((CWnd*)((nint)dlg + 73868), 0);
            }
            else
            {
                qbo((CWnd*)((nint)dlg + 73868), 1);
            }
        }
        // IDs 1008 and 1013 follow whether the teacher profile still has uses left; PlayTeacher
        // and PlayTeacherSlow count those uses down.
        if (CTeacherProfile_HasTimesLeft(teacherProfile) != 0)
        {
            qbo((CWnd*)((nint)dlg + 67156), 1);
            qbo((CWnd*)((nint)dlg + 67404), 1);
        }
        else
        {
            qbo((CWnd*)((nint)dlg + 67156), 0);
            qbo((CWnd*)((nint)dlg + 67404), 0);
        }
        // Both conditions are needed: student uses left and a zero at 60852. Only then does qfs
        // run before ID 1016 gets 1.
        if (CStudentProfile_HasTimesLeft((CStudentProfile*)((nint)dlg + 67080)) != 0 && *(int*)((nint)dlg + 60852) == 0)
        {
            qfs((CWnd*)dlg);
            qbo((CWnd*)((nint)dlg + 67900), 1);
        }
        else
        {
            qbo((CWnd*)((nint)dlg + 67900), 0);
        }
        // When 63912 is zero, none of these seven controls are touched, so they keep whatever an
        // earlier Disable... call gave them.
        if (*(int*)((nint)dlg + 63912) != 0)
        {
            qbo((CWnd*)((nint)dlg + 67652), 1);
            qbo((CWnd*)((nint)dlg + 68148), 0);
            qbo((CWnd*)((nint)dlg + 71372), 1);
            qbo((CWnd*)((nint)dlg + 71620), 1);
            qbo((CWnd*)((nint)dlg + 71868), 1);
            qbo((CWnd*)((nint)dlg + 72116), 1);
            qbo((CWnd*)((nint)dlg + 72364), 1);
        }
        return;
    }

    /// <summary>
    /// Same steps as DisableControlsForTeacher; PlayStudent calls this one.
    /// </summary>
    internal static void DisableControlsForStudent(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 73868), 0);
        qbo((CWnd*)((nint)dlg + 67156), 0);
        qbo((CWnd*)((nint)dlg + 67404), 0);
        qbo((CWnd*)((nint)dlg + 67652), 0);
        qbo((CWnd*)((nint)dlg + 67900), 0);
        qbo((CWnd*)((nint)dlg + 68148), 0);
        qbo((CWnd*)((nint)dlg + 71372), 0);
        qbo((CWnd*)((nint)dlg + 71620), 0);
        qbo((CWnd*)((nint)dlg + 71868), 0);
        qbo((CWnd*)((nint)dlg + 72116), 0);
        qbo((CWnd*)((nint)dlg + 72364), 0);
        CRect* lockRect = (CRect*)((nint)dlg + 78544);
        ljp((CWnd*)((nint)dlg + 78124), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)lockRect + 8) - *(int*)lockRect, *(int*)((nint)lockRect + 12) - *(int*)((nint)lockRect + 4), 1);
        CRect* nextRect = (CRect*)((nint)dlg + 78560);
        ljp((CWnd*)((nint)dlg + 78224), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextRect + 8) - *(int*)nextRect, *(int*)((nint)nextRect + 12) - *(int*)((nint)nextRect + 4), 1);
        CRect* nextUpRect = (CRect*)((nint)dlg + 78576);
        ljp((CWnd*)((nint)dlg + 78324), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextUpRect + 8) - *(int*)nextUpRect, *(int*)((nint)nextUpRect + 12) - *(int*)((nint)nextUpRect + 4), 1);
        CRect* nextDownRect = (CRect*)((nint)dlg + 78592);
        ljp((CWnd*)((nint)dlg + 78424), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextDownRect + 8) - *(int*)nextDownRect, *(int*)((nint)nextDownRect + 12) - *(int*)((nint)nextDownRect + 4), 1);
        pub((CWnd*)((nint)dlg + 61856), 0);
        pub((CWnd*)((nint)dlg + 62532), 0);
        if (*(int*)((nint)dlg + 63208) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 678);
            *(int*)((nint)dlg + 63208) = 0;
        }
        if (*(int*)((nint)dlg + 63212) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 679);
            *(int*)((nint)dlg + 63212) = 0;
        }
        return;
    }

    /// <summary>
    /// Same steps as DisableControlsForStudent, except that control 68148 (ID 1017) gets 1 instead
    /// of 0, making it the only control of the set passed 1.
    /// </summary>
    internal static void DisableControlsExceptStop(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 73868), 0);
        qbo((CWnd*)((nint)dlg + 67156), 0);
        qbo((CWnd*)((nint)dlg + 67404), 0);
        qbo((CWnd*)((nint)dlg + 67652), 0);
        qbo((CWnd*)((nint)dlg + 67900), 0);
        qbo((CWnd*)((nint)dlg + 68148), 1);
        qbo((CWnd*)((nint)dlg + 71372), 0);
        qbo((CWnd*)((nint)dlg + 71620), 0);
        qbo((CWnd*)((nint)dlg + 71868), 0);
        qbo((CWnd*)((nint)dlg + 72116), 0);
        qbo((CWnd*)((nint)dlg + 72364), 0);
        CRect* lockRect = (CRect*)((nint)dlg + 78544);
        ljp((CWnd*)((nint)dlg + 78124), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)lockRect + 8) - *(int*)lockRect, *(int*)((nint)lockRect + 12) - *(int*)((nint)lockRect + 4), 1);
        CRect* nextRect = (CRect*)((nint)dlg + 78560);
        ljp((CWnd*)((nint)dlg + 78224), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextRect + 8) - *(int*)nextRect, *(int*)((nint)nextRect + 12) - *(int*)((nint)nextRect + 4), 1);
        CRect* nextUpRect = (CRect*)((nint)dlg + 78576);
        ljp((CWnd*)((nint)dlg + 78324), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextUpRect + 8) - *(int*)nextUpRect, *(int*)((nint)nextUpRect + 12) - *(int*)((nint)nextUpRect + 4), 1);
        CRect* nextDownRect = (CRect*)((nint)dlg + 78592);
        ljp((CWnd*)((nint)dlg + 78424), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextDownRect + 8) - *(int*)nextDownRect, *(int*)((nint)nextDownRect + 12) - *(int*)((nint)nextDownRect + 4), 1);
        pub((CWnd*)((nint)dlg + 61856), 0);
        pub((CWnd*)((nint)dlg + 62532), 0);
        if (*(int*)((nint)dlg + 63208) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 678);
            *(int*)((nint)dlg + 63208) = 0;
        }
        if (*(int*)((nint)dlg + 63212) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 679);
            *(int*)((nint)dlg + 63212) = 0;
        }
        return;
    }

    /// <summary>
    /// Passes 0 for the same eleven controls as the other Disable... methods, but skips the ljp,
    /// pub and timer steps.
    /// </summary>
    internal static void DisableAllButtons(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 73868), 0);
        qbo((CWnd*)((nint)dlg + 67156), 0);
        qbo((CWnd*)((nint)dlg + 67404), 0);
        qbo((CWnd*)((nint)dlg + 67652), 0);
        qbo((CWnd*)((nint)dlg + 67900), 0);
        qbo((CWnd*)((nint)dlg + 68148), 0);
        qbo((CWnd*)((nint)dlg + 71372), 0);
        qbo((CWnd*)((nint)dlg + 71620), 0);
        qbo((CWnd*)((nint)dlg + 71868), 0);
        qbo((CWnd*)((nint)dlg + 72116), 0);
        qbo((CWnd*)((nint)dlg + 72364), 0);
        return;
    }

    /// <summary>
    /// Passes 1 for IDs 1008, 1013 and 1015 and 0 for IDs 1016 and 1017; the answer controls and ID
    /// 1007 are left as they are.
    /// </summary>
    internal static void EnableTeacherButtons(CBelviniaDlg* dlg)
    {
        qbo((CWnd*)((nint)dlg + 67156), 1);
        qbo((CWnd*)((nint)dlg + 67404), 1);
        qbo((CWnd*)((nint)dlg + 67652), 1);
        qbo((CWnd*)((nint)dlg + 67900), 0);
        qbo((CWnd*)((nint)dlg + 68148), 0);
        return;
    }

    /// <summary>
    /// Runs the ljp, pub and timer steps of the Disable... methods without touching the eleven
    /// controls. The rest runs between ResetEvent and SetEvent on the event handle at 60868, so the
    /// event stays non-signalled while mks and the branch run. It is signalled again on every path,
    /// including when 77672 is zero.
    /// </summary>
    internal static void FinishProblemSwitch(CBelviniaDlg* dlg)
    {
        CRect* lockRect = (CRect*)((nint)dlg + 78544);
        ljp((CWnd*)((nint)dlg + 78124), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)lockRect + 8) - *(int*)lockRect, *(int*)((nint)lockRect + 12) - *(int*)((nint)lockRect + 4), 1);
        CRect* nextRect = (CRect*)((nint)dlg + 78560);
        ljp((CWnd*)((nint)dlg + 78224), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextRect + 8) - *(int*)nextRect, *(int*)((nint)nextRect + 12) - *(int*)((nint)nextRect + 4), 1);
        CRect* nextUpRect = (CRect*)((nint)dlg + 78576);
        ljp((CWnd*)((nint)dlg + 78324), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextUpRect + 8) - *(int*)nextUpRect, *(int*)((nint)nextUpRect + 12) - *(int*)((nint)nextUpRect + 4), 1);
        CRect* nextDownRect = (CRect*)((nint)dlg + 78592);
        ljp((CWnd*)((nint)dlg + 78424), *(int*)((nint)dlg + 80644), *(int*)((nint)dlg + 80648), *(int*)((nint)nextDownRect + 8) - *(int*)nextDownRect, *(int*)((nint)nextDownRect + 12) - *(int*)((nint)nextDownRect + 4), 1);
        pub((CWnd*)((nint)dlg + 61856), 0);
        pub((CWnd*)((nint)dlg + 62532), 0);
        if (*(int*)((nint)dlg + 63208) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 678);
            *(int*)((nint)dlg + 63208) = 0;
        }
        if (*(int*)((nint)dlg + 63212) != 0)
        {
            KillTimer(*(int*)((nint)dlg + 32), 679);
            *(int*)((nint)dlg + 63212) = 0;
        }
        ResetEvent(*(int*)((nint)dlg + 60868));
        mks((void*)((nint)dlg + 78712));
        // The branch runs only when 77672 is nonzero. A nonzero 60856 selects mle; otherwise mhv
        // gets the values at 60872 and 60876, and a value of 6 at 81780 adds mlf(dlg, 1).
        if (*(int*)((nint)dlg + 77672) != 0)
        {
            if (*(int*)((nint)dlg + 60856) != 0)
            {
                mle(dlg);
            }
            else
            {
                mhv(dlg, *(int*)((nint)dlg + 60872), *(int*)((nint)dlg + 60876));
                if (*(int*)((nint)dlg + 81780) == 6)
                {
                    mlf(dlg, 1);
                }
            }
        }
        SetEvent(*(int*)((nint)dlg + 60868));
        return;
    }

    internal static void OnRelayCommand1(CBelviniaDlg* dlg)
    {
        mhn(dlg);
        return;
    }

    internal static void OnRelayCommand2(CBelviniaDlg* dlg)
    {
        mhk(dlg);
        return;
    }

    /// <summary>
    /// Right-button down (0x204) and right double-click (0x206) are swallowed by returning 0, so
    /// the saved procedure never sees them. Left-button up (0x202) first sends WM_COMMAND (0x111)
    /// with ID 507 to g_hWnd. SendMessageA waits until that command is handled, and only then is
    /// the message forwarded to OldProc like every other message.
    /// </summary>
    internal static int NewProc(HWND__* hwnd, uint msg, uint wp, int lp)
    {
        if (msg == 0x204 || msg == 0x206)
        {
            return 0;
        }
        if (msg == 0x202)
        {
            SendMessageA(g_hWnd, 0x111u, 507, 0);
        }
        return CallWindowProcA(OldProc, hwnd, msg, wp, lp);
    }

    /// <summary>
    /// Same filtering as NewProc, but forwards to OldProcTeacher, so each replaced window keeps its
    /// own saved procedure.
    /// </summary>
    internal static int NewProcTeacher(HWND__* hwnd, uint msg, uint wp, int lp)
    {
        if (msg == 0x204 || msg == 0x206)
        {
            return 0;
        }
        if (msg == 0x202)
        {
            SendMessageA(g_hWnd, 0x111u, 507, 0);
        }
        return CallWindowProcA(OldProcTeacher, hwnd, msg, wp, lp);
    }

    /// <summary>
    /// Draws wTimes copies of the bar bitmap stacked downward into the DC stored at 81736, each 445
    /// pixels wide and rowCount * nItemHeight tall. Rows are 10 when the item height is exactly 28
    /// and 7 otherwise. Example: height 28 and wTimes 3 give blocks of 280 at y = 0, 280 and 560.
    /// </summary>
    internal static void DrawTeacherPerformanceBars(CBelviniaDlg* dlg, HDC__* hDCBar, int nItemHeight, ushort wTimes)
    {
        int rowCount;
        if (nItemHeight != 28)
        {
            rowCount = 7;
        }
        else
        {
            rowCount = 10;
        }
        int blockHeight = rowCount * nItemHeight;
        int times = wTimes;
        // This guard is needed because the do-while body would otherwise run once even when wTimes
        // is 0.
        if (0 < times)
        {
            int* targetDc = (int*)((nint)dlg + 81736);
            int y = 0;
            uint remaining = (uint)times;
            do
            {
                // 13369376 is SRCCOPY (0x00CC0020), so each block is copied from the source origin
                // without blending.
                BitBlt(*targetDc, 0, y, 445, blockHeight, hDCBar, 0, 0, 13369376);
                y = blockHeight + y;
                remaining = remaining - 1;
            } while (remaining > 0);
        }
        return;
    }

    /// <summary>
    /// Both buffers must hold at least 260 bytes, the size passed to GetClassNameA and
    /// GetWindowTextA. The title comes from the parent window, not from hChildWnd itself.
    /// </summary>
    internal static void GetClassNameAndParentTitle(HWND__* hChildWnd, sbyte* szClass, sbyte* szTitle)
    {
        GetClassNameA(hChildWnd, szClass, 260);
        GetWindowTextA(GetParent(hChildWnd), szTitle, 260);
        return;
    }

    /// <summary>
    /// Normalizes the flag at 74068 to exactly 0 or 1.
    /// </summary>
    internal static int GetOptionState(CBelviniaDlg* dlg)
    {
        return *(int*)((nint)dlg + 74068) != 0 ? 1 : 0;
    }
}
