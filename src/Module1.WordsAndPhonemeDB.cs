/*
 * Exposes fields of native objects such as dialogs, fonts, words, dictionaries, phoneme databases
 * and HMM definitions by reading and writing fixed byte offsets from a raw pointer, with addresses
 * held as 32-bit words. Assign helpers copy fields slot by slot and usually leave the first four
 * bytes of the target untouched. Deleting destructors run a type-specific cleanup and free the
 * block only when bit 0 of their flags is set. Indexed getters find an entry by multiplying the
 * index by a fixed entry size and adding it to a stored base address, with no bounds check.
 * Several types are embedded in others at fixed offsets, so offsets and entry sizes must agree: a
 * CWord spans 20 bytes, a CWaveFrameDef 20, a CHMMState 40 and a CHMMDef 32.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Reads the 32-bit value at offset 12. hgo reads the one at 16, and both are among the slots
    /// CLCComm_Assign copies.
    /// </summary>
    internal static unsafe int hgn(CLCComm* self)
    {
        return *(int*)&((byte*)self)[12];
    }

    internal static unsafe int hgo(CLCComm* self)
    {
        return *(int*)((byte*)self + 16);
    }

    /// <summary>
    /// Copies the four 32-bit words at offsets 4 through 19 from source into self and leaves bytes
    /// 0 to 3 of self unchanged. It returns self so assignments can be chained.
    /// </summary>
    internal static unsafe CLCComm* CLCComm_Assign(CLCComm* self, CLCComm* source)
    {
        *(int*)&((byte*)self)[4] = *(int*)&((byte*)source)[4];
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        return self;
    }

    /// <summary>
    /// Always calls ppr on self, then frees the block only when bit 0 of flags is set: flags 1 or 3
    /// free it, while flags 0 or 2 leave the memory allocated. The pointer is returned either way,
    /// so after a freeing call the caller must not use it.
    /// </summary>
    internal static unsafe void* CLCComm_DeletingDestructor(CLCComm* self, uint flags)
    {
        ppr(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// The four CLLabsSkin readers cover two bytes each at offsets 4, 6, 8 and 10. hgt and hgw read
    /// them unsigned and hgu and hgv read them signed, so a stored 0xFFFF comes back as 65535 or -1
    /// depending on the reader.
    /// </summary>
    internal static unsafe ushort hgt(CLLabsSkin* self)
    {
        return *(ushort*)&((byte*)self)[4];
    }

    internal static unsafe short hgu(CLLabsSkin* self)
    {
        return *(short*)&((byte*)self)[6];
    }

    internal static unsafe short hgv(CLLabsSkin* self)
    {
        return *(short*)((byte*)self + 8);
    }

    internal static unsafe ushort hgw(CLLabsSkin* self)
    {
        return *(ushort*)((byte*)self + 10);
    }

    /// <summary>
    /// Same pattern as CLCComm_DeletingDestructor: ppp always runs, and the free happens only when bit 0 is set.
    /// </summary>
    internal static unsafe void* CLLabsSkin_DeletingDestructor(CLLabsSkin* self, uint flags)
    {
        ppp(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Follows the same bit-0 rule as the other deleting destructors, with ppo as the cleanup step
    /// that runs in every case.
    /// </summary>
    internal static unsafe void* CLCFileDialog_DeletingDestructor(CLCFileDialog* self, uint flags)
    {
        ppo(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Reads an unsigned 16-bit value at offset 820 of the application object. The dialog address
    /// read by CBelviniaApp_GetBelviniaDlg sits right after it, at 824.
    /// </summary>
    internal static unsafe ushort hhf(CBelviniaApp* self)
    {
        return *(ushort*)(820 + (byte*)self);
    }

    /// <summary>
    /// Passes the bitmap dialog to ppf viewed as a CDialog at the same address, so the CLCBmpDialog
    /// layout must begin with its CDialog part.
    /// </summary>
    internal static unsafe void hhk(CLCBmpDialog* self)
    {
        ppf((CDialog*)self);
    }

    /// <summary>
    /// Uses MFC's DDX_Control to bind dialog control ID 1 to the window object embedded at offset
    /// 196 and ID 1144 to the one at offset 280, so those members refer to the dialog's controls
    /// after the exchange.
    /// </summary>
    internal static unsafe void CAboutMyETDlg_DoDataExchange(CAboutMyETDlg* self, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1, (CWnd*)((byte*)self + 196));
        DDX_Control(pDX, 1144, (CWnd*)((byte*)self + 280));
    }

    internal static unsafe AFX_MSGMAP* CAboutMyETDlg_GetMessageMap(CAboutMyETDlg* self)
    {
        return hho();
    }

    /// <summary>
    /// Narrows the template ID to 16 bits before calling the ushort overload, so only the low 16
    /// bits count; for example, 65537 becomes 1.
    /// </summary>
    internal static unsafe int CDialog_Create(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
    {
        return CDialog_Create(self, (ushort)nIDTemplate, pParentWnd);
    }

    /// <summary>
    /// Creates the Win32 font with CreateFontA from the given arguments, then passes the resulting
    /// handle, cast to a pointer, to pov together with the font viewed as a CGdiObject. The return
    /// value is whatever pov returns. CreateFontA yields a null handle when it fails, and that null
    /// reaches pov unchanged.
    /// </summary>
    internal static unsafe int CFont_CreateFont(CFont* self, int nHeight, int nWidth, int nEscapement, int nOrientation, int nWeight, byte bItalic, byte bUnderline, byte cStrikeOut, byte nCharSet, byte nOutPrecision, byte nClipPrecision, byte nQuality, byte nPitchAndFamily, sbyte* lpszFacename)
    {
        return pov((CGdiObject*)self, (void*)CreateFontA(nHeight, nWidth, nEscapement, nOrientation, nWeight, bItalic, bUnderline, cStrikeOut, nCharSet, nOutPrecision, nClipPrecision, nQuality, nPitchAndFamily, lpszFacename));
    }

    internal static unsafe CObject* CObject_Construct(CObject* self)
    {
        return self;
    }

    internal static unsafe void hhz(CObject* self)
    {
    }

    internal static unsafe int CWnd_ReleaseDC(CWnd* self, CDC* pDC)
    {
        // Releases the DC handle at offset 4 of pDC against the window handle at offset 32. Pair
        // each call with CWnd_GetDC on the same window, since GetDC and ReleaseDC must match.
        return ReleaseDC(*(int*)((byte*)self + 32), *(int*)((byte*)pDC + 4));
    }

    internal static unsafe CDC* CWnd_GetDC(CWnd* self)
    {
        // Every DC obtained here must be given back through CWnd_ReleaseDC.
        return poz(GetDC(*(int*)((byte*)self + 32)));
    }

    internal static unsafe void CObject_Serialize(CObject* self, CArchive* ar)
    {
    }

    internal static unsafe void hik(CObject* self)
    {
    }

    internal static unsafe void CObject_Dump(CObject* self, CDumpContext* dc)
    {
    }

    internal static unsafe void CWnd_DoDataExchange(CWnd* self, CDataExchange* pDX)
    {
    }

    internal static unsafe void CWnd_DisableWindow(CWnd* self)
    {
        // An argument of 0 disables input to the window; CWnd_EnableWindow passes 1 to enable it again.
        EnableWindow(*(int*)((byte*)self + 32), 0);
    }

    /// <summary>
    /// Reads the window handle from offset 32, the same slot that CWnd_DisableWindow, CWnd_GetDC
    /// and CWnd_ReleaseDC use.
    /// </summary>
    internal static unsafe void CWnd_EnableWindow(CWnd* self)
    {
        EnableWindow(*(int*)((byte*)self + 32), 1);
    }

    internal static unsafe CRect* CRect_Construct(CRect* self)
    {
        return self;
    }

    /// <summary>
    /// Returns the 32-bit word at offset 152 reinterpreted as an address, so a stored zero comes
    /// back as a null pointer.
    /// </summary>
    internal static unsafe void* hir(CLCBmpDialog* self)
    {
        return (void*)*(int*)((byte*)self + 152);
    }

    /// <summary>
    /// Reads the dialog address stored at offset 824. The result is null if that slot holds zero,
    /// so check it before use.
    /// </summary>
    internal static unsafe CBelviniaDlg* CBelviniaApp_GetBelviniaDlg(CBelviniaApp* self)
    {
        return (CBelviniaDlg*)*(int*)((byte*)self + 824);
    }

    /// <summary>
    /// Stores the container's address in the first word so that _Aux_cont_GetContainer can return
    /// it later. No other state is kept.
    /// </summary>
    internal static unsafe std._Aux_cont* _Aux_cont_Construct(std._Aux_cont* self, std._Container_base_aux* _Pcont)
    {
        *(int*)self = (int)_Pcont;
        return self;
    }

    internal static unsafe std._Container_base_aux* _Aux_cont_GetContainer(std._Aux_cont* self)
    {
        return (std._Container_base_aux*)*(int*)self;
    }

    internal static unsafe std._Container_base_aux* _Container_base_aux_Construct(std._Container_base_aux* self)
    {
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Container_base_aux* _Container_base_aux_Construct(std._Container_base_aux* self, std._Container_base_aux* source)
    {
        return self;
    }

    internal static unsafe void hiz(std._Container_base_aux* self)
    {
    }

    /// <summary>
    /// A zero first word marks the iterator as bound to no container, which
    /// _Iterator_base_aux_HasContainer reports as false.
    /// </summary>
    internal static unsafe std._Iterator_base_aux* _Iterator_base_aux_Construct(std._Iterator_base_aux* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Copies the word the container holds, not the container's address. Iterators taken from the
    /// same container therefore compare equal in _Iterator_base_aux_SameContainer.
    /// </summary>
    internal static unsafe void _Iterator_base_aux_SetContainer(std._Iterator_base_aux* self, std._Container_base_aux* _Pcont)
    {
        *(int*)self = *(int*)_Pcont;
    }

    /// <summary>
    /// Compares the stored container words as unsigned values, so two unbound iterators, both
    /// holding zero, also compare equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool _Iterator_base_aux_SameContainer(std._Iterator_base_aux* self, std._Iterator_base_aux* _Other)
    {
        return *((uint*)self) == *((uint*)_Other);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool _Iterator_base_aux_HasContainer(std._Iterator_base_aux* self)
    {
        // Zero is the unbound state set by _Iterator_base_aux_Construct; any other value counts as bound.
        return *((uint*)self) != 0;
    }

    /// <summary>
    /// Both what methods pass the object at offset 12 to ppw and return its result, so logic_error
    /// and runtime_error share this layout.
    /// </summary>
    internal static unsafe sbyte* logic_error_what(std.logic_error* self)
    {
        return ppw((std.el*)(12 + (byte*)self));
    }

    internal static unsafe sbyte* runtime_error_what(std.runtime_error* self)
    {
        return ppw((std.el*)(12 + (byte*)self));
    }

    /// <summary>
    /// The current address lives at offset 8 as a 32-bit word, and the increment, decrement and
    /// distance methods all work on that slot.
    /// </summary>
    internal static unsafe void CCharPointer_SetPointer(CGuardedBufferVectorIterator.CCharPointer* self, byte* p)
    {
        *(int*)((byte*)self + 8) = (int)p;
    }

    internal static unsafe byte* CCharPointer_GetPointer(CGuardedBufferVectorIterator.CCharPointer* self)
    {
        return (byte*)(*(int*)((byte*)self + 8));
    }

    /// <summary>
    /// Moves forward one byte, which is one element. No bound is checked in either direction.
    /// </summary>
    internal static unsafe void CCharPointer_Increment(CGuardedBufferVectorIterator.CCharPointer* self)
    {
        *(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) + 1;
    }

    internal static unsafe void CCharPointer_Decrement(CGuardedBufferVectorIterator.CCharPointer* self)
    {
        *(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) + -1;
    }

    /// <summary>
    /// Returns the stored address minus p, in bytes, which is positive when the stored address lies
    /// after p. For example, a stored p + 5 gives 5, and p itself gives 0.
    /// </summary>
    internal static unsafe int CCharPointer_Distance(CGuardedBufferVectorIterator.CCharPointer* self, byte* p)
    {
        return (int)(*(int*)((byte*)self + 8) - (nint)p);
    }

    internal static unsafe int CCharPointer_GetElementSize(CGuardedBufferVectorIterator.CCharPointer* self)
    {
        // The element size matches the one-byte step used by CCharPointer_Increment and CCharPointer_Decrement.
        return 1;
    }

    /// <summary>
    /// Uses the same slot at offset 8 as the char form; only the step size and element size differ.
    /// </summary>
    internal static unsafe void CShortPointer_SetPointer(CGuardedBufferVectorIterator.CShortPointer* self, byte* p)
    {
        *(int*)((byte*)self + 8) = (int)p;
    }

    internal static unsafe byte* CShortPointer_GetPointer(CGuardedBufferVectorIterator.CShortPointer* self)
    {
        return (byte*)(*(int*)((byte*)self + 8));
    }

    /// <summary>
    /// Steps forward two bytes, one 16-bit element; CShortPointer_Decrement steps back by the same amount.
    /// </summary>
    internal static unsafe void CShortPointer_Increment(CGuardedBufferVectorIterator.CShortPointer* self)
    {
        *(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) + 2;
    }

    internal static unsafe void CShortPointer_Decrement(CGuardedBufferVectorIterator.CShortPointer* self)
    {
        *(int*)((byte*)self + 8) = *(int*)((byte*)self + 8) + -2;
    }

    /// <summary>
    /// Subtraction binds tighter than the shift, so the byte gap is computed first and then halved
    /// into a count of 16-bit elements. A stored p + 6 gives 3, and p - 6 gives -3 through the
    /// arithmetic shift. An odd gap rounds down, so p + 7 also gives 3.
    /// </summary>
    internal static unsafe int CShortPointer_Distance(CGuardedBufferVectorIterator.CShortPointer* self, byte* p)
    {
        return (int)(*(int*)((byte*)self + 8) - (nint)p >> 1);
    }

    internal static unsafe int CShortPointer_GetElementSize(CGuardedBufferVectorIterator.CShortPointer* self)
    {
        // The element size matches the two-byte step used by CShortPointer_Increment and CShortPointer_Decrement.
        return 2;
    }

    internal static unsafe CLLabsEngine* CLLabsEngine_Assign(CLLabsEngine* self, CLLabsEngine* source)
    {
        return self;
    }

    /// <summary>
    /// Reads the type from offset 4, which is the only slot CPhonemeSet_Assign copies.
    /// </summary>
    internal static unsafe CPhonemeSet.PhonemeSetType CPhonemeSet_GetType(CPhonemeSet* self)
    {
        return *(CPhonemeSet.PhonemeSetType*)((byte*)self + 4);
    }

    internal static unsafe CPhonemeSet* CPhonemeSet_Assign(CPhonemeSet* self, CPhonemeSet* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        return self;
    }

    /// <summary>
    /// Converts the string with ptt and forwards the result to the other hle overload, so ptt alone
    /// decides how the string is handled.
    /// </summary>
    internal static unsafe CPhonemeSet* hle(sbyte* szInputPhoneType)
    {
        return hle(ptt(szInputPhoneType));
    }

    /// <summary>
    /// The op type at offset 4 and the two 32-bit values that hlh and hli read at offsets 8 and 12
    /// are the three slots pts fills and CPhonemeSetConversionOp_Assign copies.
    /// </summary>
    internal static unsafe CPhonemeSetConversionOp.PS_OpType CPhonemeSetConversionOp_GetOpType(CPhonemeSetConversionOp* self)
    {
        return *(CPhonemeSetConversionOp.PS_OpType*)((byte*)self + 4);
    }

    internal static unsafe uint hlh(CPhonemeSetConversionOp* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe uint hli(CPhonemeSetConversionOp* self)
    {
        return *(uint*)((byte*)self + 12);
    }

    /// <summary>
    /// Resets the op to the no-op type with both counts set to zero.
    /// </summary>
    internal static unsafe void hlj(CPhonemeSetConversionOp* self)
    {
        pts(self, CPhonemeSetConversionOp.PS_OpType.PSOpType_NOOP, 0u, 0u);
    }

    /// <summary>
    /// Passes n as both counts, so a no-op always has equal values on both sides; for example, n =
    /// 3 passes 3 and 3.
    /// </summary>
    internal static unsafe void CPhonemeSetConversionOp_SetNoop(CPhonemeSetConversionOp* self, uint n)
    {
        pts(self, CPhonemeSetConversionOp.PS_OpType.PSOpType_NOOP, n, n);
    }

    /// <summary>
    /// Passes the consumed count before the produced count to pts, the same argument order the
    /// no-op setters use.
    /// </summary>
    internal static unsafe void CPhonemeSetConversionOp_SetConversion(CPhonemeSetConversionOp* self, uint nNumPhonemesConsumed, uint nNumPhonemesProduced)
    {
        pts(self, CPhonemeSetConversionOp.PS_OpType.PSOpType_CONV, nNumPhonemesConsumed, nNumPhonemesProduced);
    }

    internal static unsafe CPhonemeSetConversionOp* CPhonemeSetConversionOp_Assign(CPhonemeSetConversionOp* self, CPhonemeSetConversionOp* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        return self;
    }

    /// <summary>
    /// Forwards the source's character pointer at offset 4 to the sbyte* overload, so that overload
    /// decides what happens to the characters.
    /// </summary>
    internal static unsafe CShortString* CShortString_Assign(CShortString* self, CShortString* str)
    {
        CShortString_Assign(self, (sbyte*)*(int*)((byte*)str + 4));
        return self;
    }

    /// <summary>
    /// Returns the character pointer stored at offset 4 itself, not a copy, so writes through it
    /// change the buffer the string uses.
    /// </summary>
    internal static unsafe sbyte* CShortString_GetString(CShortString* self)
    {
        return *(sbyte**)((byte*)self + 4);
    }

    /// <summary>
    /// Calls ptq with 0 and false on the string. CWordInfo and CWord hold the same kind of string
    /// embedded at their offset 4.
    /// </summary>
    internal static unsafe void hlt(CShortString* self)
    {
        ptq(self, 0, false);
    }

    /// <summary>
    /// Delegates to ptp with the index unchanged, so any range handling is left to ptp.
    /// </summary>
    internal static unsafe sbyte CShortString_GetAt(CShortString* self, int i)
    {
        return ptp(self, i);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hlw(CShortString* self, sbyte* szString)
    {
        return !hlv(self, szString);
    }

    /// <summary>
    /// Runs pto on every call and frees the string only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* CShortString_DeletingDestructor(CShortString* self, uint flags)
    {
        pto(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Reads character i from the string embedded at offset 4. Because i is cast to int, values
    /// above int.MaxValue reach ptp as negative indexes. CWordInfo_SetChar applies the same cast
    /// before calling ptn.
    /// </summary>
    internal static unsafe sbyte CWordInfo_GetChar(CWordInfo* self, uint i)
    {
        return ptp((CShortString*)((byte*)self + 4), (int)i);
    }

    /// <summary>
    /// Reads the 32-bit value at offset 12, which lies between the embedded string at 4 and the
    /// array address at 16.
    /// </summary>
    internal static unsafe uint hmc(CWordInfo* self)
    {
        return *(uint*)((byte*)self + 12);
    }

    /// <summary>
    /// Returns the address of entry i in the 32-bit array whose base is stored at offset 16.
    /// Entries are 4 bytes apart, so i = 3 gives base + 12. The product is cut to 32 bits before
    /// the add, and i is not range-checked.
    /// </summary>
    internal static unsafe uint* hmd(CWordInfo* self, uint i)
    {
        return (uint*)(*(int*)((byte*)self + 16) + (int)((ulong)((long)(int)i * 4L) & 0xffffffffuL));
    }

    /// <summary>
    /// Returns the same base address that hmd starts from, so hme gives the same result as hmd with
    /// i = 0.
    /// </summary>
    internal static unsafe uint* hme(CWordInfo* self)
    {
        return (uint*)*(int*)((byte*)self + 16);
    }

    internal static unsafe void CWordInfo_SetChar(CWordInfo* self, uint i, sbyte c)
    {
        ptn((CShortString*)((byte*)self + 4), (int)i, c);
    }

    /// <summary>
    /// Runs ptl every time and frees the block only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* CWordInfo_DeletingDestructor(CWordInfo* self, uint flags)
    {
        ptl(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Hands s to ptm on the string embedded at offset 4 and then calls pti on the same string,
    /// always in that order. hoi repeats this pattern for CEscapedString.
    /// </summary>
    internal static unsafe void hmn(CWord* self, sbyte* s)
    {
        var cCHAR_BUF = (CShortString*)((byte*)self + 4);
        ptm(cCHAR_BUF, s);
        pti(cCHAR_BUF);
    }

    /// <summary>
    /// Reads the 32-bit value at offset 16, the last slot within the 20-byte CWord spacing used by
    /// CDictionary_GetWord and CWordsLookedup.
    /// </summary>
    internal static unsafe uint hmo(CWord* self)
    {
        return *(uint*)&((byte*)self)[16];
    }

    /// <summary>
    /// pth always runs; the block is freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* CWord_DeletingDestructor(CWord* self, uint flags)
    {
        pth(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    internal static unsafe CWordInfo* CWord_GetWordInfo(CWord* self, uint i)
    {
        // Entries are 28 bytes apart, so i = 2 gives base + 56. No range check is made, so i must
        // stay inside the array whose address is at offset 12. CWord_GetWordInfoConst does the same arithmetic.
        return (CWordInfo*)(*(int*)((byte*)self + 12) + (int)((ulong)((long)(int)i * 28L) & 0xffffffffuL));
    }

    internal static unsafe CWordInfo* CWord_GetWordInfoConst(CWord* self, uint i)
    {
        return (CWordInfo*)(*(int*)((byte*)self + 12) + (int)((ulong)((long)(int)i * 28L) & 0xffffffffuL));
    }

    /// <summary>
    /// Copies the 32-bit value at offset 4 and the 16-bit value at offset 8 directly, then copies
    /// the two ATL.bg members at 12 and 16 through ppe rather than as raw words. Bytes 0 to 3 and
    /// 10 to 11 of self keep their old contents.
    /// </summary>
    internal static unsafe CPhonemeSetLEP* CPhonemeSetLEP_Assign(CPhonemeSetLEP* self, CPhonemeSetLEP* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(ushort*)((byte*)self + 8) = *(ushort*)((byte*)source + 8);
        ppe((ATL.bg*)((byte*)self + 12), (ATL.bg*)((byte*)source + 12));
        ppe((ATL.bg*)((byte*)self + 16), (ATL.bg*)((byte*)source + 16));
        return self;
    }

    /// <summary>
    /// Returns the word address stored at offset 4, the slot both CPWord_SetWord overloads write.
    /// </summary>
    internal static unsafe CWord* CPWord_GetWord(CPWord* self)
    {
        return (CWord*)*(int*)((byte*)self + 4);
    }

    /// <summary>
    /// Writes only the pointer at offset 4. The flag at offset 8 and the value at offset 12 keep
    /// their earlier contents.
    /// </summary>
    internal static unsafe void CPWord_SetWord(CPWord* self, CWord* p)
    {
        *(int*)((byte*)self + 4) = (int)p;
    }

    /// <summary>
    /// Sets the pointer and the flag together. The two-argument CPWord_SetWord leaves the flag at offset 8 as
    /// it was.
    /// </summary>
    internal static unsafe void CPWord_SetWord(CPWord* self, CWord* p, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *(int*)((byte*)self + 4) = (int)p;
        *((byte*)self + 8) = (byte)(value ? 1u : 0u);
    }

    /// <summary>
    /// Any non-zero byte at offset 8 reads as true. hnc and the three-argument CPWord_SetWord store
    /// only 0 or 1 there.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hnb(CPWord* self)
    {
        return *((byte*)self + 8) != 0;
    }

    internal static unsafe void hnc(CPWord* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *((byte*)self + 8) = (byte)(value ? 1u : 0u);
    }

    /// <summary>
    /// hnd and hne read and write the signed 32-bit value at offset 12 without any range check.
    /// </summary>
    internal static unsafe int hnd(CPWord* self)
    {
        return *(int*)((byte*)self + 12);
    }

    internal static unsafe void hne(CPWord* self, int n)
    {
        *(int*)((byte*)self + 12) = n;
    }

    /// <summary>
    /// Calls ptg with 0 and false on this object.
    /// </summary>
    internal static unsafe void hnf(CPWord* self)
    {
        ptg(self, 0, false);
    }

    /// <summary>
    /// hnh reads offset 8 and hni reads offset 12. Only offset 12 has a setter, hnj, which stores n
    /// bit for bit as a 32-bit word.
    /// </summary>
    internal static unsafe uint hnh(CWordsLookedup* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe uint hni(CWordsLookedup* self)
    {
        return *(uint*)((byte*)self + 12);
    }

    internal static unsafe void hnj(CWordsLookedup* self, uint n)
    {
        *(int*)((byte*)self + 12) = (int)n;
    }

    /// <summary>
    /// Reads offset 88, past the three embedded words that fill offsets 16 to 75 in 20-byte steps.
    /// </summary>
    internal static unsafe uint hnk(CWordsLookedup* self)
    {
        return *(uint*)((byte*)self + 88);
    }

    /// <summary>
    /// Passes the word embedded at offset 36 to ptd with false. hnm and hnn do the same for the
    /// words at offsets 16 and 56.
    /// </summary>
    internal static unsafe void hnl(CWordsLookedup* self)
    {
        ptd(self, (CWord*)((byte*)self + 36), false);
    }

    internal static unsafe void hnm(CWordsLookedup* self)
    {
        ptd(self, (CWord*)((byte*)self + 16), false);
    }

    internal static unsafe void hnn(CWordsLookedup* self)
    {
        ptd(self, (CWord*)((byte*)self + 56), false);
    }

    /// <summary>
    /// Tests identity by address, not by content, so a CWord stored elsewhere with equal text still
    /// yields false. hnp and hnq do the same for the words at offsets 36 and 56.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hno(CWordsLookedup* self, CWord* w)
    {
        return (byte*)w == (byte*)self + 16;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hnp(CWordsLookedup* self, CWord* w)
    {
        return (byte*)w == (byte*)self + 36;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hnq(CWordsLookedup* self, CWord* w)
    {
        return (byte*)w == (byte*)self + 56;
    }

    /// <summary>
    /// hnt returns the signed value at offset 4, which hnx overwrites without checks.
    /// </summary>
    internal static unsafe int hnt(CDictionary* self)
    {
        return *(int*)((byte*)self + 4);
    }

    internal static unsafe uint hnu(CDictionary* self)
    {
        return *(uint*)((byte*)self + 12);
    }

    internal static unsafe CLLabsEngine.LanguageType CDictionary_GetLanguageType(CDictionary* self)
    {
        return *(CLLabsEngine.LanguageType*)((byte*)self + 20);
    }

    /// <summary>
    /// Words are 20 bytes apart, starting at the address stored at offset 8, so i = 5 gives base +
    /// 100. The product is cut to 32 bits, and i is not checked against any count.
    /// CDictionary_GetWordConst computes the same address.
    /// </summary>
    internal static unsafe CWord* CDictionary_GetWord(CDictionary* self, uint i)
    {
        return (CWord*)(*(int*)((byte*)self + 8) + (int)((ulong)((long)(int)i * 20L) & 0xffffffffuL));
    }

    internal static unsafe CWord* CDictionary_GetWordConst(CDictionary* self, uint i)
    {
        return (CWord*)(*(int*)((byte*)self + 8) + (int)((ulong)((long)(int)i * 20L) & 0xffffffffuL));
    }

    internal static unsafe void hnx(CDictionary* self, int v)
    {
        *(int*)((byte*)self + 4) = v;
    }

    /// <summary>
    /// Copies the five 32-bit words at offsets 4 through 23, including the word array address at 8,
    /// so afterwards both dictionaries refer to the same array. Bytes 0 to 3 are left alone.
    /// </summary>
    internal static unsafe CDictionary* CDictionary_Assign(CDictionary* self, CDictionary* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        return self;
    }

    /// <summary>
    /// Returns the value at offset 20 that hor, hop, hoq, hoo and hos compare with 0, 1, 2, 3 and
    /// 4.
    /// </summary>
    internal static unsafe int hoe(CEscapedString* self)
    {
        return *(int*)((byte*)self + 20);
    }

    /// <summary>
    /// Any non-zero byte at offset 24 reads as true, and hog writes only 0 or 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hof(CEscapedString* self)
    {
        return *((byte*)self + 24) != 0;
    }

    internal static unsafe void hog(CEscapedString* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        *((byte*)self + 24) = (byte)(value ? 1u : 0u);
    }

    /// <summary>
    /// The cast to uint folds both bounds into one comparison that is true only for 0 to 4. For
    /// example, n = 4 gives true and n = 5 gives false, while n = -1 becomes 4294967295 and so also
    /// gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool hoh(int n)
    {
        return (uint)n <= 4;
    }

    /// <summary>
    /// Gets a character pointer from the ATL string through ppc, viewing the string as ATL.df. It
    /// then stores that pointer into the string at offset 4 with the same ptm-then-pti sequence
    /// that hmn uses.
    /// </summary>
    internal static unsafe void hoi(CEscapedString* self, ATL.bg* s)
    {
        var cCHAR_BUF = (CShortString*)((byte*)self + 4);
        var szText = ppc((ATL.df*)s);
        ptm(cCHAR_BUF, szText);
        pti(cCHAR_BUF);
    }

    /// <summary>
    /// Passes both objects to ptj as CWord to copy the CWord part at the same address, then copies
    /// the value at offset 20 and the flag byte at offset 24.
    /// </summary>
    internal static unsafe CEscapedString* CEscapedString_Assign(CEscapedString* self, CEscapedString* source)
    {
        ptj((CWord*)self, (CWord*)source);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        *((byte*)self + 24) = *((byte*)source + 24);
        return self;
    }

    /// <summary>
    /// hoo, hop, hoq, hor and hos each test the value at offset 20 for one exact number: 3, 1, 2, 0
    /// and 4. At most one of them is true for a given object, and none is true when the value lies
    /// outside 0 to 4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hoo(CEscapedString* self)
    {
        return *(uint*)((byte*)self + 20) == 3;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hop(CEscapedString* self)
    {
        return *(uint*)((byte*)self + 20) == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hoq(CEscapedString* self)
    {
        return *(uint*)((byte*)self + 20) == 2;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hor(CEscapedString* self)
    {
        return *(uint*)((byte*)self + 20) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hos(CEscapedString* self)
    {
        return *(uint*)((byte*)self + 20) == 4;
    }

    /// <summary>
    /// The readers hou, hov, how and hox pair with the setters hoy, hoz, hpa and hpb on offsets 4,
    /// 8, 12 and 16. The setters store each uint bit for bit.
    /// </summary>
    internal static unsafe uint hou(CWaveFrameDef* self)
    {
        return *(uint*)((byte*)self + 4);
    }

    internal static unsafe uint hov(CWaveFrameDef* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe uint how(CWaveFrameDef* self)
    {
        return *(uint*)((byte*)self + 12);
    }

    internal static unsafe uint hox(CWaveFrameDef* self)
    {
        return *(uint*)((byte*)self + 16);
    }

    internal static unsafe void hoy(CWaveFrameDef* self, uint n)
    {
        *(int*)((byte*)self + 4) = (int)n;
    }

    internal static unsafe void hoz(CWaveFrameDef* self, uint n)
    {
        *(int*)((byte*)self + 8) = (int)n;
    }

    internal static unsafe void hpa(CWaveFrameDef* self, uint n)
    {
        *(int*)((byte*)self + 12) = (int)n;
    }

    internal static unsafe void hpb(CWaveFrameDef* self, uint n)
    {
        *(int*)((byte*)self + 16) = (int)n;
    }

    /// <summary>
    /// hpd reads the signed value at offset 4, and hpe reads the one at offset 8.
    /// </summary>
    internal static unsafe int hpd(CMatrix* self)
    {
        return *(int*)((byte*)self + 4);
    }

    internal static unsafe int hpe(CMatrix* self)
    {
        return *(int*)((byte*)self + 8);
    }

    /// <summary>
    /// This form puts the matrix in the first slot and zero in the second. CMatrixHelper_ConstructConst does the reverse, so
    /// which of the two slots is non-zero tells the forms apart.
    /// </summary>
    internal static unsafe CMatrixHelper* CMatrixHelper_Construct(CMatrixHelper* self, CMatrix* pMatrix, int col)
    {
        *(int*)self = (int)pMatrix;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = col;
        return self;
    }

    internal static unsafe CMatrixHelper* CMatrixHelper_ConstructConst(CMatrixHelper* self, CMatrix* pMatrix, int col)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = (int)pMatrix;
        *(int*)((byte*)self + 8) = col;
        return self;
    }

    /// <summary>
    /// Copies all three words, including whichever pointer slot is zero, so the copy keeps the same
    /// form as the original. hpi does the same into an existing helper.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe CMatrixHelper* CMatrixHelper_Construct(CMatrixHelper* self, CMatrixHelper* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
        return self;
    }

    internal static unsafe void hpg(CMatrixHelper* self)
    {
    }

    internal static unsafe void hpi(CMatrixHelper* self, CMatrixHelper* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((byte*)self + 4) = *(int*)((byte*)other + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
    }

    /// <summary>
    /// hpj and hpk read offsets 4 and 8, two of the three words CTransMatrix_Assign copies.
    /// </summary>
    internal static unsafe uint hpj(CTransMatrix* self)
    {
        return *(uint*)((byte*)self + 4);
    }

    internal static unsafe uint hpk(CTransMatrix* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe CTransMatrix* CTransMatrix_Assign(CTransMatrix* self, CTransMatrix* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        return self;
    }

    /// <summary>
    /// psv runs first in every case; the block is freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* CTransMatrix_DeletingDestructor(CTransMatrix* self, uint flags)
    {
        psv(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// hpq reads the 32-bit value at offset 8, and hpt reads the double at offset 24.
    /// </summary>
    internal static unsafe uint hpq(CHMMStateMixture* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe double hpt(CHMMStateMixture* self)
    {
        return *(double*)((byte*)self + 24);
    }

    /// <summary>
    /// Starts at offset 8 rather than 4, copying three 32-bit words and then the double at offset
    /// 24. Bytes 0 to 7 of self keep their old contents.
    /// </summary>
    internal static unsafe CHMMStateMixture* CHMMStateMixture_Assign(CHMMStateMixture* self, CHMMStateMixture* source)
    {
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(double*)((byte*)self + 24) = *(double*)((byte*)source + 24);
        return self;
    }

    /// <summary>
    /// psu always runs, and freeing depends on bit 0 of flags as in the other deleting destructors.
    /// </summary>
    internal static unsafe void* CHMMStateMixture_DeletingDestructor(CHMMStateMixture* self, uint flags)
    {
        psu(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// hpy and hpz read offsets 4 and 8, and hqc writes offset 4.
    /// </summary>
    internal static unsafe uint hpy(CHMMState* self)
    {
        return *(uint*)((byte*)self + 4);
    }

    internal static unsafe uint hpz(CHMMState* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe CHMMStateMixture* CHMMState_GetMixture(CHMMState* self, uint i)
    {
        // Entries are 32 bytes apart, which matches the span CHMMStateMixture_Assign copies, ending with the double at
        // 24..31. For example, i = 2 gives base + 64.
        return (CHMMStateMixture*)(*(int*)((byte*)self + 12) + (int)((ulong)((long)(int)i * 32L) & 0xffffffffuL));
    }

    internal static unsafe void hqc(CHMMState* self, uint i)
    {
        *(int*)((byte*)self + 4) = (int)i;
    }

    /// <summary>
    /// Copies the five 32-bit words at offsets 4 through 23 as raw values, then copies the CMatrix
    /// embedded at offset 24 through pss. Because the mixture array address at offset 12 is copied
    /// as a value, source and self share that array afterwards.
    /// </summary>
    internal static unsafe CHMMState* CHMMState_Assign(CHMMState* self, CHMMState* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)source + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)source + 20);
        pss((CMatrix*)((byte*)self + 24), (CMatrix*)((byte*)source + 24));
        return self;
    }

    /// <summary>
    /// psr runs every time, and bit 0 of flags decides whether the block is freed.
    /// </summary>
    internal static unsafe void* CHMMState_DeletingDestructor(CHMMState* self, uint flags)
    {
        psr(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Returns the address of the ATL.bg member at offset 4, not a copy, so changes made through it
    /// alter this definition.
    /// </summary>
    internal static unsafe ATL.bg* hqh(CHMMDef* self)
    {
        return (ATL.bg*)((byte*)self + 4);
    }

    /// <summary>
    /// hqi reads the 32-bit value at offset 8, the slot just before the state array address at
    /// offset 12.
    /// </summary>
    internal static unsafe uint hqi(CHMMDef* self)
    {
        return *(uint*)((byte*)self + 8);
    }

    internal static unsafe CHMMState* CHMMDef_GetState(CHMMDef* self, uint i)
    {
        // Entries are 40 bytes apart, so i = 1 gives base + 40. Keeping i in range is left to the
        // caller. CHMMDef_GetStateConst does the same arithmetic.
        return (CHMMState*)(*(int*)((byte*)self + 12) + (int)((ulong)((long)(int)i * 40L) & 0xffffffffuL));
    }

    internal static unsafe CHMMState* CHMMDef_GetStateConst(CHMMDef* self, uint i)
    {
        return (CHMMState*)(*(int*)((byte*)self + 12) + (int)((ulong)((long)(int)i * 40L) & 0xffffffffuL));
    }

    /// <summary>
    /// Returns the address of the transition matrix embedded at offset 16, so the result stays
    /// valid only as long as this definition does.
    /// </summary>
    internal static unsafe CTransMatrix* CHMMDef_GetTransMatrix(CHMMDef* self)
    {
        return (CTransMatrix*)((byte*)self + 16);
    }

    /// <summary>
    /// The name at offset 4 goes through ppe rather than a raw word copy. The transition matrix
    /// embedded at 16 is copied field by field from 16 + 4 on, leaving its first word alone in the
    /// same way CTransMatrix_Assign does.
    /// </summary>
    internal static unsafe CHMMDef* CHMMDef_Assign(CHMMDef* self, CHMMDef* source)
    {
        ppe((ATL.bg*)((byte*)self + 4), (ATL.bg*)((byte*)source + 4));
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)source + 12);
        *(int*)((byte*)self + 16 + 4) = *(int*)((byte*)source + 16 + 4);
        *(int*)((byte*)self + 16 + 8) = *(int*)((byte*)source + 16 + 8);
        *(int*)((byte*)self + 16 + 12) = *(int*)((byte*)source + 16 + 12);
        return self;
    }

    /// <summary>
    /// psq runs every time; the block is freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* CHMMDef_DeletingDestructor(CHMMDef* self, uint flags)
    {
        psq(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// hqp reads the 32-bit value at offset 4, the first slot CPhonemeDB_Assign copies.
    /// </summary>
    internal static unsafe uint hqp(CPhonemeDB* self)
    {
        return *(uint*)((byte*)self + 4);
    }

    internal static unsafe CHMMDef* CPhonemeDB_GetHMMDef(CPhonemeDB* self, uint i)
    {
        // Entries are 32 bytes apart, which is where the last field copied by CHMMDef_Assign ends (16 + 12 +
        // 4). For example, i = 4 gives base + 128.
        return (CHMMDef*)(*(int*)((byte*)self + 8) + (int)((ulong)((long)(int)i * 32L) & 0xffffffffuL));
    }

    /// <summary>
    /// Both forms return the address of the CWaveFrameDef embedded at offset 12. Since its fields
    /// reach 16 + 4 bytes into the object, it fills offsets 12 to 31.
    /// </summary>
    internal static unsafe CWaveFrameDef* CPhonemeDB_GetWaveFrameDef(CPhonemeDB* self)
    {
        return (CWaveFrameDef*)((byte*)self + 12);
    }

    internal static unsafe CWaveFrameDef* CPhonemeDB_GetWaveFrameDefConst(CPhonemeDB* self)
    {
        return (CWaveFrameDef*)((byte*)self + 12);
    }

    /// <summary>
    /// Reads the phoneme set address stored at offset 40. The set is referenced by pointer, not
    /// embedded, so after CPhonemeDB_Assign two databases share one set.
    /// </summary>
    internal static unsafe CPhonemeSet* CPhonemeDB_GetPhonemeSet(CPhonemeDB* self)
    {
        return (CPhonemeSet*)*(int*)((byte*)self + 40);
    }

    /// <summary>
    /// hqt, hqu, hqv and hqw each read one flag byte, at offsets 52 to 55 respectively, and treat
    /// any non-zero value as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hqt(CPhonemeDB* self)
    {
        return *((byte*)self + 52) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hqu(CPhonemeDB* self)
    {
        return *((byte*)self + 53) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hqv(CPhonemeDB* self)
    {
        return *((byte*)self + 54) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool hqw(CPhonemeDB* self)
    {
        return *((byte*)self + 55) != 0;
    }

    /// <summary>
    /// hqx and hqy read HMM definition addresses stored at offsets 32 and 36; a zero slot yields
    /// null.
    /// </summary>
    internal static unsafe CHMMDef* hqx(CPhonemeDB* self)
    {
        return (CHMMDef*)*(int*)((byte*)self + 32);
    }

    internal static unsafe CHMMDef* hqy(CPhonemeDB* self)
    {
        return (CHMMDef*)*(int*)((byte*)self + 36);
    }

    /// <summary>
    /// hqz and hra read and write the signed value at offset 48.
    /// </summary>
    internal static unsafe int hqz(CPhonemeDB* self)
    {
        return *(int*)((byte*)self + 48);
    }

    internal static unsafe void hra(CPhonemeDB* self, int v)
    {
        *(int*)((byte*)self + 48) = v;
    }

    /// <summary>
    /// Copies every slot from offset 4 up: raw words for addresses and values, pso for the
    /// CWaveFrameDef embedded at offset 12, and single bytes for the four flags at 52 to 55. The
    /// addresses at 8, 32, 36 and 40 are copied rather than their targets, so both databases then
    /// share those objects.
    /// </summary>
    internal static unsafe CPhonemeDB* CPhonemeDB_Assign(CPhonemeDB* self, CPhonemeDB* source)
    {
        *(int*)((byte*)self + 4) = *(int*)((byte*)source + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)source + 8);
        pso((CWaveFrameDef*)((byte*)self + 12), (CWaveFrameDef*)((byte*)source + 12));
        *(int*)((byte*)self + 32) = *(int*)((byte*)source + 32);
        *(int*)((byte*)self + 36) = *(int*)((byte*)source + 36);
        *(int*)((byte*)self + 40) = *(int*)((byte*)source + 40);
        *(int*)((byte*)self + 44) = *(int*)((byte*)source + 44);
        *(int*)((byte*)self + 48) = *(int*)((byte*)source + 48);
        *((byte*)self + 52) = *((byte*)source + 52);
        *((byte*)self + 53) = *((byte*)source + 53);
        *((byte*)self + 54) = *((byte*)source + 54);
        *((byte*)self + 55) = *((byte*)source + 55);
        return self;
    }

    /// <summary>
    /// psn always runs; the block is freed only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* CPhonemeDB_DeletingDestructor(CPhonemeDB* self, uint flags)
    {
        psn(self);
        if ((flags & 1u) != 0u)
        {
            delete(self);
        }
        return self;
    }

    /// <summary>
    /// Each CWaveFrame setter writes its argument into a fixed slot chosen by the method: floats at
    /// offsets 8, 12 and 16, 32-bit values at 20 and 24, and doubles at 48 and 56.
    /// </summary>
    internal static unsafe void CWaveFrame_SetZeroCrossingNum(CWaveFrame* self, float fEnergy)
    {
        *(float*)((byte*)self + 8) = fEnergy;
    }

    internal static unsafe void CWaveFrame_SetNumberOfPositiveSamples(CWaveFrame* self, float fDCEnergy)
    {
        *(float*)((byte*)self + 12) = fDCEnergy;
    }

    internal static unsafe void CWaveFrame_SetAverageEnergy(CWaveFrame* self, float fPerEnergy)
    {
        *(float*)((byte*)self + 16) = fPerEnergy;
    }

    internal static unsafe void CWaveFrame_SetFrameNum(CWaveFrame* self, uint nPitch)
    {
        *(int*)((byte*)self + 20) = (int)nPitch;
    }

    /// <summary>
    /// Writes offset 24, a separate slot from the offset 20 that CWaveFrame_SetFrameNum writes, even though both
    /// parameters share a name.
    /// </summary>
    internal static unsafe void CWaveFrame_SetPowerLevel(CWaveFrame* self, uint nPitch)
    {
        *(int*)((byte*)self + 24) = (int)nPitch;
    }

    /// <summary>
    /// Stores the double at offset 48; CWaveFrame_SetEnergyDLogE writes the next 8 bytes, offsets
    /// 56 to 63.
    /// </summary>
    internal static unsafe void CWaveFrame_SetDLogE(CWaveFrame* self, double fF1)
    {
        *(double*)((byte*)self + 48) = fF1;
    }

    internal static unsafe void CWaveFrame_SetEnergyDLogE(CWaveFrame* self, double fF2)
    {
        *(double*)((byte*)self + 56) = fF2;
    }
}
