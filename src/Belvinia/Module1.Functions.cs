/*
 * Thin static helpers that let Module1 work with native MFC-style objects through raw pointers.
 * Most helpers pass a stored handle (m_hDC, m_hAttribDC, m_hMenu or m_hObject) to a Win32 GDI or
 * menu call and return that call's result unchanged. The array helpers check indexes against
 * m_nSize and report failures through AfxThrowInvalidArgException. The serialize helpers branch on
 * bit 0 of the archive's m_nMode: clear means store and set means load. The Serialize*Array
 * methods write or read the element count before the raw elements, so on load the storage is
 * resized before bytes are copied in. The remaining accessors read and write fields at fixed byte
 * offsets, and callers must agree on that layout.
 */
namespace Belvinia
{
	internal partial class Module1
	{
		/// <summary>
		/// Largest element count copied per archive call for 4-byte elements. 536870911 × 4 =
		/// 2147483644 bytes, which still fits in a signed 32-bit length, so a chunk's byte count
		/// cannot wrap.
		/// </summary>
		private const uint MaxFourByteElementsPerChunk = 536870911u;
		/// <summary>
		/// The same chunk limit for 16-byte CFileInfo records: 134217727 × 16 = 2147483632 bytes
		/// per call.
		/// </summary>
		private const uint MaxFileInfosPerChunk = 134217727u;
		/// <summary>
		/// Cause code passed to AfxThrowArchiveException when a read returns fewer bytes than
		/// requested.
		/// </summary>
		private const int ArchiveEndOfFile = 3;

		/// <summary>
		/// Stores or loads a whole menu-pointer array. The count goes first, so a reader knows how
		/// many entries follow.
		/// </summary>
		internal static unsafe void SerializeMenuArray(ob* a, CArchive* b)
		{
			// Bit 0 of m_nMode clear means storing, the same test IsStoring uses.
			if ((b->m_nMode & 1) == 0)
			{
				pwp(b, (uint)a->m_nSize);
			}
			else
			{
				uint count = pwo(b);
				// On load, the stored count is passed to jvd before any element bytes are read.
				// SerializeMenuPointers below then reads into m_pData using m_nSize as they stand
				// after that call.
				jvd(a, (int)count, -1);
			}
			// Runs in both modes and transfers only the bytes of the pointer slots, not the menus
			// they point at.
			SerializeMenuPointers(b, a->m_pData, a->m_nSize);
		}

		/// <summary>
		/// Returns the address of slot nIndex, so callers can write through it. Indexes outside
		/// 0..m_nSize-1 go to AfxThrowInvalidArgException instead.
		/// </summary>
		internal static unsafe int* IntArrayElementAt(od* a, int nIndex)
		{
			if (nIndex >= 0 && nIndex < a->m_nSize)
			{
				return a->m_pData + nIndex;
			}
			AfxThrowInvalidArgException();
			return null;
		}

		/// <summary>
		/// Appends at the current end: the old m_nSize becomes the new element's index and is
		/// returned, so a size of 4 gives index 4.
		/// </summary>
		internal static unsafe int IntArrayAdd(od* a, int newElement)
		{
			int nIndex = a->m_nSize;
			jvi(a, nIndex, newElement);
			return nIndex;
		}

		/// <summary>
		/// Deletes nCount ints starting at nIndex by sliding the tail down and shrinking m_nSize,
		/// without releasing storage. Example: size 10, nIndex 2 and nCount 3 give nUpperBound 5.
		/// The code then moves 5 ints (20 bytes) from index 5 to index 2 and leaves size 7.
		/// </summary>
		internal static unsafe void IntArrayRemoveAt(od* a, int nIndex, int nCount)
		{
			int nUpperBound = nIndex + nCount;
			if (nIndex >= 0 && nCount >= 0)
			{
				int nMoveCount;
				uint nBytes;
				int* pElements;
				int nSize = a->m_nSize;
				// The two >= tests catch nIndex + nCount wrapping past int.MaxValue. A wrapped sum
				// would be negative and would otherwise pass the <= nSize test.
				if (nUpperBound <= nSize && nUpperBound >= nIndex && nUpperBound >= nCount)
				{
					nMoveCount = nSize - nUpperBound;
					// Removing elements at the very end needs no move, only the size change.
					if (nMoveCount != 0)
					{
						nBytes = (uint)nMoveCount * sizeof(int);
						pElements = a->m_pData;
						// Destination capacity is given as exactly the moved byte count. The
						// source and destination ranges overlap, which is why a move is used
						// rather than a copy.
						MoveMemoryChecked(pElements + nIndex, nBytes, pElements + nUpperBound, nBytes);
					}
					a->m_nSize -= nCount;
					return;
				}
			}
			AfxThrowInvalidArgException();
		}

		/// <summary>
		/// Uses the same count-then-data layout as SerializeMenuArray, but for 4-byte ints, and
		/// resizes through jvh.
		/// </summary>
		internal static unsafe void SerializeIntArray(od* a, CArchive* ar)
		{
			if ((ar->m_nMode & 1) == 0)
			{
				pwp(ar, (uint)a->m_nSize);
			}
			else
			{
				uint count = pwo(ar);
				jvh(a, (int)count, -1);
			}
			SerializeInts(ar, a->m_pData, a->m_nSize);
		}

		internal static unsafe int* IntListElementAt(jc* a, int nIndex)
		{
			if (nIndex >= 0 && nIndex < a->m_nSize)
			{
				return a->m_pData + nIndex;
			}
			AfxThrowInvalidArgException();
			return null;
		}

		/// <summary>
		/// Copies nCount ints between the archive and a caller-owned buffer in chunks of at most
		/// MaxFourByteElementsPerChunk. After each pass the pointer advances by the bytes handled.
		/// A zero count returns without touching the archive.
		/// </summary>
		internal static unsafe void SerializeInts(CArchive* ar, int* pElements, int nCount)
		{
			// A null buffer is accepted only together with a zero count.
			if (nCount != 0 && pElements == null)
			{
				AfxThrowInvalidArgException();
			}
			if ((ar->m_nMode & 1) == 0)
			{
				uint nIndex = (uint)nCount;
				int* psource = pElements;
				// nIndex is unsigned, so this test is true only for zero.
				if (nIndex <= 0)
				{
					return;
				}
				do
				{
					uint nBytes;
					if (nIndex < MaxFourByteElementsPerChunk)
					{
						nBytes = nIndex;
					}
					else
					{
						nBytes = MaxFourByteElementsPerChunk;
					}

					pwn(ar, psource, nBytes * sizeof(int));
					nIndex -= nBytes;
					// The pointer is advanced in bytes through nint, matching the byte count just
					// written, not in int elements.
					psource = (int*)((nint)(nBytes * sizeof(int)) + (nint)psource);
				}
				while (nIndex > 0);
			}
			else
			{
				uint nIndex = (uint)nCount;
				int* pdest = pElements;
				if (nIndex <= 0)
				{
					return;
				}
				do
				{
					uint nBytes;
					if (nIndex < MaxFourByteElementsPerChunk)
					{
						nBytes = nIndex;
					}
					else
					{
						nBytes = MaxFourByteElementsPerChunk;
					}
					
					uint rbytesT = nBytes * sizeof(int);
					// A short read means the archive ran out of data. It is reported as
					// ArchiveEndOfFile rather than returning partial contents.
					if (pwm(ar, pdest, rbytesT) != rbytesT)
					{
						AfxThrowArchiveException(ArchiveEndOfFile, null);
						return;
					}
					nIndex -= nBytes;
					pdest = (int*)((nint)(nBytes * sizeof(int)) + (nint)pdest);
				}
				while (nIndex > 0);
			}
		}

		/// <summary>
		/// Returns the address of a slot in the menu-pointer array, with the same bounds contract
		/// as IntArrayElementAt.
		/// </summary>
		internal static unsafe BCMenu** MenuArrayElementAt(ob* a, int nIndex)
		{
			if (nIndex >= 0 && nIndex < a->m_nSize)
			{
				return a->m_pData + nIndex;
			}
			AfxThrowInvalidArgException();
			return null;
		}

		/// <summary>
		/// Mirror of SerializeInts for BCMenu pointer slots, counting each slot as 4 bytes in both
		/// the chunk size and the pointer step.
		/// </summary>
		internal static unsafe void SerializeMenuPointers(CArchive* ar, BCMenu** pElements, int nCount)
		{
			if (nCount != 0 && pElements == null)
			{
				AfxThrowInvalidArgException();
			}
			if ((ar->m_nMode & 1) == 0)
			{
				uint nIndex = (uint)nCount;
				BCMenu** psource = pElements;
				if (nIndex <= 0)
				{
					return;
				}
				do
				{
					uint nBytes;
					if (nIndex < MaxFourByteElementsPerChunk)
					{
						nBytes = nIndex;
					}
					else
					{
						nBytes = MaxFourByteElementsPerChunk;
					}
					pwn(ar, psource, nBytes * 4u);
					nIndex -= nBytes;
					psource = (BCMenu**)((nint)(nBytes * 4u) + (nint)psource);
				}
				while (nIndex > 0);
			}
			else
			{
				uint nIndex = (uint)nCount;
				BCMenu** pdest = pElements;
				if (nIndex <= 0)
				{
					return;
				}
				do
				{
					uint nBytes;
					if (nIndex < MaxFourByteElementsPerChunk)
					{
						nBytes = nIndex;
					}
					else
					{
						nBytes = MaxFourByteElementsPerChunk;
					}
					uint rbytesT = nBytes * 4u;
					if (pwm(ar, pdest, rbytesT) != rbytesT)
					{
						AfxThrowArchiveException(ArchiveEndOfFile, null);
						return;
					}
					nIndex -= nBytes;
					pdest = (BCMenu**)((nint)(nBytes * 4u) + (nint)pdest);
				}
				while (nIndex > 0);
			}
		}

		/// <summary>
		/// The Dc* wrappers pass the CDC's m_hDC straight to the matching Win32 call and return its
		/// result unchanged.
		/// </summary>
		internal static unsafe int DcEscape(CDC* a, int nEscape, int nCount, sbyte* lpszInData, void* lpOutData)
		{
			return Escape(a->m_hDC, nEscape, nCount, lpszInData, lpOutData);
		}

		internal static unsafe int DcDrawTextEx(CDC* a, sbyte* lpszString, int nCount, tagRECT* lpRect, uint nFormat, tagDRAWTEXTPARAMS* lpDTParams)
		{
			return DrawTextExA(a->m_hDC, lpszString, nCount, lpRect, nFormat, lpDTParams);
		}

		/// <summary>
		/// TabbedTextOutA packs the text extent into one 32-bit value, with the width in the low 16
		/// bits and the height in the high 16 bits. Each half is sign-extended through short into
		/// the first and second int of result. For example, 0x00140050 gives 80 and 20.
		/// </summary>
		internal static unsafe CSize* DcTabbedTextOut(CDC* a, CSize* result, int x, int y, sbyte* lpszString, int nCount, int nTabPositions, int* lpnTabStopPositions, int nTabOrigin)
		{
			uint extent = (uint)TabbedTextOutA(a->m_hDC, x, y, lpszString, nCount, nTabPositions, lpnTabStopPositions, nTabOrigin);
			*(int*)result = (short)extent;
			*(int*)((nint)result + 4) = (short)(extent >> 16);
			return result;
		}

		internal static unsafe int DcExtTextOut(CDC* a, int x, int y, uint nOptions, tagRECT* lpRect, sbyte* lpszString, uint nCount, int* lpDxWidths)
		{
			return ExtTextOutA(a->m_hDC, x, y, nOptions, lpRect, lpszString, nCount, lpDxWidths);
		}

		internal static unsafe int DcTextOut(CDC* a, int x, int y, sbyte* lpszString, int nCount)
		{
			return TextOutA(a->m_hDC, x, y, lpszString, nCount);
		}

		internal static unsafe int DcRectVisible(CDC* a, tagRECT* lpRect)
		{
			return RectVisible(a->m_hDC, lpRect);
		}

		internal static unsafe int DcPtVisible(CDC* a, int x, int y)
		{
			return PtVisible(a->m_hDC, x, y);
		}

		/// <summary>
		/// Reads exactly nCount bytes, or raises the archive exception with ArchiveEndOfFile when
		/// fewer arrive.
		/// </summary>
		internal static unsafe void ReadExact(CArchive* a, void* lpBuf, uint nCount)
		{
			if (pwm(a, lpBuf, nCount) != nCount)
			{
				AfxThrowArchiveException(ArchiveEndOfFile, null);
			}
		}

		/// <summary>
		/// Wraps memcpy_s. Results 0 and 80 return normally, 12 goes to AfxThrowMemoryException,
		/// and any other code falls through to AfxThrowInvalidArgException.
		/// </summary>
		internal static unsafe void CopyMemoryChecked(void* _S1, uint _S1max, void* _S2, uint _N)
		{
			int error = memcpy_s(_S1, _S1max, _S2, _N);
			switch (error)
			{
				case 0:
				case 80:
					return;
				case 12:
					AfxThrowMemoryException();
					break;
			}
			AfxThrowInvalidArgException();
		}

		/// <summary>
		/// Handles results the same way as CopyMemoryChecked, but goes through memmove_s, so the
		/// source and destination may overlap.
		/// </summary>
		internal static unsafe void MoveMemoryChecked(void* _S1, uint _S1max, void* _S2, uint _N)
		{
			int error = memmove_s(_S1, _S1max, _S2, _N);
			switch (error)
			{
				case 0:
				case 80:
					return;
				case 12:
					AfxThrowMemoryException();
					break;
			}
			AfxThrowInvalidArgException();
		}

		/// <summary>
		/// Returns 1 when bit 0 of m_nMode is clear (storing) and 0 when it is set (loading).
		/// </summary>
		internal static unsafe int IsStoring(CArchive* a)
		{
			return ~a->m_nMode & 1;
		}

		/// <summary>
		/// Maps a CRT result code to an exception or returns it. Codes 0 and 80 come back
		/// unchanged, and 12 goes first to AfxThrowMemoryException. Codes 22 and 34, and any code
		/// not listed, go to AfxThrowInvalidArgException.
		/// </summary>
		internal static int AfxCrtErrorCheck(int error)
		{
			switch (error)
			{
				case 0:
				case 80:
					return error;
				case 12:
					AfxThrowMemoryException();
					AfxThrowInvalidArgException();
					return error;
				case 22:
				case 34:
					AfxThrowInvalidArgException();
					return error;
			}
			AfxThrowInvalidArgException();
			return 0;
		}

		internal static unsafe void** PtrArrayElementAt(CPtrArray* a, int nIndex)
		{
			if (nIndex >= 0 && nIndex < a->m_nSize)
			{
				return a->m_pData + nIndex;
			}
			AfxThrowInvalidArgException();
			return null;
		}

		/// <summary>
		/// Same check and result as PtrArrayElementAt: it returns the slot's address, not the
		/// pointer stored in the slot.
		/// </summary>
		internal static unsafe void** PtrArrayGetAt(CPtrArray* a, int nIndex)
		{
			if (nIndex >= 0 && nIndex < a->m_nSize)
			{
				return a->m_pData + nIndex;
			}
			AfxThrowInvalidArgException();
			return null;
		}

		/// <summary>
		/// Passes the current m_nSize as the index to pws together with newElement, then returns
		/// that index.
		/// </summary>
		internal static unsafe int PtrArrayAdd(CPtrArray* a, void* newElement)
		{
			int nIndex = a->m_nSize;
			pws(a, nIndex, newElement);
			return nIndex;
		}

		internal static unsafe int DcRectangle(CDC* a, int x1, int y1, int x2, int y2)
		{
			return Rectangle(a->m_hDC, x1, y1, x2, y2);
		}

		/// <summary>
		/// Creates the hatch brush first, then hands the new handle and the CBrush to pov and
		/// returns pov's result.
		/// </summary>
		internal static unsafe int BrushCreateHatch(CBrush* a, int nIndex, uint crColor)
		{
			HBRUSH__* newObject = CreateHatchBrush(nIndex, crColor);
			return pov((CGdiObject*)a, (void*)newObject);
		}


		/// <summary>
		/// Looks up the submenu handle at nPos and maps it to a CMenu pointer through pxh.
		/// </summary>
		internal static unsafe CMenu* MenuGetSubMenu(CMenu* a, int nPos)
		{
			return pxh(GetSubMenu(a->m_hMenu, nPos));
		}

		internal static unsafe int MenuDeleteMenu(CMenu* a, uint nPosition, uint nFlags)
		{
			return DeleteMenu(a->m_hMenu, nPosition, nFlags);
		}

		internal static unsafe int MenuRemoveMenu(CMenu* a, uint nPosition, uint nFlags)
		{
			return RemoveMenu(a->m_hMenu, nPosition, nFlags);
		}


		internal static unsafe int DcPatBlt(CDC* a, int x, int y, int nWidth, int nHeight, uint dwRop)
		{
			return PatBlt(a->m_hDC, x, y, nWidth, nHeight, dwRop);
		}

		/// <summary>
		/// Reinterprets the same address as a Win32 tagRECT; nothing is copied.
		/// </summary>
		internal static unsafe tagRECT* RectAsTagRect(CRect* a)
		{
			return (tagRECT*)(a);
		}

		/// <summary>
		/// Only the low 16 bits of nIDResource are used, both to find the resource module and as
		/// the bitmap ID passed to LoadBitmapA.
		/// </summary>
		internal static unsafe int BitmapLoadBitmap(CBitmap* a, uint nIDResource)
		{
			ushort val = (ushort)nIDResource;
			return pov((CGdiObject*)a, (void*)LoadBitmapA(AfxFindResourceHandle(val, 2), val));
		}

		/// <summary>
		/// True when the first 32-bit value of the wrapper entry is zero.
		/// </summary>
		internal static unsafe bool IsReplaceIconNull(CComCtlWrapper.ImageList_ReplaceIcon_Type* a) => *(int*)a == 0;

		internal static unsafe uint DcSetPixel(CDC* a, int x, int y, uint crColor)
		{
			return SetPixel(a->m_hDC, x, y, crColor);
		}

		internal static unsafe uint DcGetPixel(CDC* a, int x, int y)
		{
			return GetPixel(a->m_hDC, x, y);
		}

		/// <summary>
		/// Fills pBitMap from the bitmap's m_hObject, passing 24 as the buffer size, and returns
		/// GetObjectA's result.
		/// </summary>
		internal static unsafe int BitmapGetBitmap(CBitmap* a, tagBITMAP* pBitMap)
		{
			return GetObjectA(a->m_hObject, 24, (void*)pBitMap);
		}

		/// <summary>
		/// Unpacks the rectangle into the four separate coordinates that Ellipse takes.
		/// </summary>
		internal static unsafe int DcEllipse(CDC* a, tagRECT* lpRect)
		{
			HDC__* hDC = a->m_hDC;
			int left = lpRect->left;
			int top = lpRect->top;
			int right = lpRect->right;
			int bottom = lpRect->bottom;
			return Ellipse(hDC, left, top, right, bottom);
		}


		internal static unsafe CSize* SizeAsPointer(CSize* a)
		{
			return a;
		}

		internal static unsafe int PtrArrayGetSize(CPtrArray* a)
		{
			return a->m_nSize;
		}

		internal static unsafe int MenuCreatePopupMenu(CMenu* a)
		{
			return pwv(a, CreatePopupMenu());
		}

		internal static unsafe int MenuCreateMenu(CMenu* a)
		{
			return pwv(a, CreateMenu());
		}

		internal static unsafe uint MenuGetItemId(CMenu* a, int nPos)
		{
			return GetMenuItemID(a->m_hMenu, nPos);
		}

		internal static unsafe uint MenuGetState(CMenu* a, uint nID, uint nFlags)
		{
			return GetMenuState(a->m_hMenu, nID, nFlags);
		}

		internal static unsafe int ControlBarGetDefaultGap(CControlBar* a)
		{
			return a->m_cxDefaultGap;
		}

		internal static unsafe int ToolBarLoad(CToolBar* a, uint nIDResource)
		{
			// Only the low 16 bits of nIDResource reach jwz.
			return jwz(a, (ushort)nIDResource);
		}

		internal static unsafe int MenuModifyMenu(CMenu* a, uint nPosition, uint nFlags, uint nIDNewItem, sbyte* lpszNewItem)
		{
			return ModifyMenuA(a->m_hMenu, nPosition, nFlags, nIDNewItem, lpszNewItem);
		}

		internal static unsafe int MenuInsertMenu(CMenu* a, uint nPosition, uint nFlags, uint nIDNewItem, sbyte* lpszNewItem)
		{
			return InsertMenuA(a->m_hMenu, nPosition, nFlags, nIDNewItem, lpszNewItem);
		}

		internal static unsafe uint MenuGetItemCount(CMenu* a)
		{
			return (uint)GetMenuItemCount(a->m_hMenu);
		}

		internal static unsafe int MenuAppendMenu(CMenu* a, uint nFlags, uint nIDNewItem, sbyte* lpszNewItem)
		{
			return AppendMenuA(a->m_hMenu, nFlags, nIDNewItem, lpszNewItem);
		}

		/// <summary>
		/// Maps the desktop window handle to a CWnd pointer through pvr.
		/// </summary>
		internal static unsafe CWnd* GetDesktopWindowObject()
		{
			HWND__* desktopWindow = GetDesktopWindow();
			return pvr(desktopWindow);
		}

		/// <summary>
		/// Null-tolerant handle getter: a null CBrush gives a null HBRUSH instead of a dereference.
		/// </summary>
		internal static unsafe HBRUSH__* BrushGetHandle(CBrush* a)
		{
			HBRUSH__* result;
			if (a == null)
			{
				result = null;
			}
			else
			{
				result = (HBRUSH__*)a->m_hObject;
			}
			return result;
		}

		internal static unsafe int DrawText(HDC__* hdc, sbyte* lpchText, int cchText, tagRECT* lprc, uint format)
		{
			return DrawTextA(hdc, lpchText, cchText, lprc, format);
		}

		internal static unsafe int DcDrawText(CDC* a, sbyte* lpszString, int nCount, tagRECT* lpRect, uint nFormat)
		{
			return DrawTextA(a->m_hDC, lpszString, nCount, lpRect, nFormat);
		}

		/// <summary>
		/// Reads from m_hAttribDC, not m_hDC, so the answer follows the attribute context when the
		/// two differ.
		/// </summary>
		internal static unsafe int DcGetBkMode(CDC* a)
		{
			return GetBkMode(a->m_hAttribDC);
		}

		internal static unsafe void RectSetRect(CRect* a, int x1, int y1, int x2, int y2)
		{
			SetRect((tagRECT*)a, x1, y1, x2, y2);
		}

		internal static unsafe int PenCreatePen(CPen* a, int nPenStyle, int nWidth, uint crColor)
		{
			HPEN__* newObject = CreatePen(nPenStyle, nWidth, crColor);
			return pov((CGdiObject*)a, (void*)newObject);
		}

		internal static unsafe int DcDrawEdge(CDC* a, tagRECT* lpRect, uint nEdge, uint nFlags)
		{
			return DrawEdge(a->m_hDC, lpRect, nEdge, nFlags);
		}

		/// <summary>
		/// A null pBrush passes a null brush handle to FillRect. Otherwise, the int at byte offset
		/// 4 of the CBrush is used as the handle.
		/// </summary>
		internal static unsafe void DcFillRect(CDC* a, tagRECT* lpRect, CBrush* pBrush)
		{
			void* param;
			if (pBrush == null)
			{
				param = null;
			}
			else
			{
				param = (void*)*(int*)((nint)pBrush + 4);
			}
			FillRect(a->m_hDC, lpRect, (HBRUSH__*)param);
		}

		/// <summary>
		/// Like DcGetBkMode, this queries m_hAttribDC rather than the output DC.
		/// </summary>
		internal static unsafe int DcGetDeviceCaps(CDC* a, int nIndex)
		{
			return GetDeviceCaps(a->m_hAttribDC, nIndex);
		}

		internal static unsafe void PtrArrayRemoveAll(CPtrArray* a)
		{
			// Passes 0 and -1 to pxf, and pxf decides how elements and storage are released.
			pxf(a, 0, -1);
		}

		internal static unsafe int PtrArrayGetUpperBound(CPtrArray* a)
		{
			// An empty array yields -1, so loops of the form i <= upper bound run zero times.
			return a->m_nSize - 1;
		}

		internal static uint GetConstantThree() => 3;


		/// <summary>
		/// A null source DC is passed on to BitBlt as a null HDC.
		/// </summary>
		internal static unsafe int DcBitBlt(CDC* a, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
		{
			HDC__* param;
			if (pSrcDC == null)
			{
				param = null;
			}
			else
			{
				param = pSrcDC->m_hDC;
			}
			return BitBlt(a->m_hDC, x, y, nWidth, nHeight, param, xSrc, ySrc, dwRop);
		}

		internal static unsafe int DcIsPrinting(CDC* a)
		{
			return a->m_bPrinting;
		}

		internal static unsafe void RectCopyRect(CRect* a, tagRECT* lpSrcRect)
		{
			CopyRect((tagRECT*)a, lpSrcRect);
		}


		internal static unsafe void SetSampleStart(CWaveBlock* a, int nSampleStart)
		{
			a->m_nSampleStart = nSampleStart;
		}


		internal static unsafe void SetSampleEnd(CWaveBlock* a, int nSampleEnd)
		{
			a->m_nSampleEnd = nSampleEnd;
		}


		internal static unsafe int GetSampleStart(CWaveBlock* a)
		{
			return a->m_nSampleStart;
		}

		internal static unsafe int GetSampleEnd(CWaveBlock* a)
		{
			return a->m_nSampleEnd;
		}

		/// <summary>
		/// Width of m_rectOverlap: left 10 and right 30 give 20. After ResetWaveBlock both sides
		/// are -1, which gives 0.
		/// </summary>
		internal static unsafe int GetOverlapWidth(CWaveBlock* a)
		{
			return a->m_rectOverlap.right - a->m_rectOverlap.left;
		}

		internal static unsafe int GetOverlapHeight(CWaveBlock* a)
		{
			return a->m_rectOverlap.bottom - a->m_rectOverlap.top;
		}

		/// <summary>
		/// Marks the block empty: both sample indexes and the rectangle at byte offset 56 become
		/// -1. Then jyr runs on the CAlignmentBlock part.
		/// </summary>
		internal static unsafe void ResetWaveBlock(CWaveBlock* a)
		{
			a->m_nSampleStart = -1;
			a->m_nSampleEnd = -1;
			SetRect((tagRECT*)((nint)a + 56), -1, -1, -1, -1);
			jyr((CAlignmentBlock*)(a));
		}

		/// <summary>
		/// Copy-assignment. It returns at once when both pointers are the same, then copies the
		/// CAlignmentBlock part through jyb and the ATL.bg values at byte offsets 48 and 52 through
		/// ppe.
		/// </summary>
		internal static unsafe CInformationBlock* AssignInformationBlock(CInformationBlock* a, CInformationBlock* Copy)
		{
			if ((nint)a == (nint)Copy) return a;
			jyb((CAlignmentBlock*)a, (CAlignmentBlock*)Copy);
			ppe((ATL.bg*)((nint)a + 48), (ATL.bg*)((nint)Copy + 48));
			ppe((ATL.bg*)((nint)a + 52), (ATL.bg*)((nint)Copy + 52));
			return a;
		}

		internal static unsafe void InformationBlockSetWord(CInformationBlock* a, ATL.bg* strWord)
		{
			// Offset 48 is the slot AssignInformationBlock also copies. InformationBlockSetPhoneme
			// writes the one at 52.
			ppe((ATL.bg*)((nint)a + 48), strWord);
		}

		internal static unsafe void InformationBlockSetPhoneme(CInformationBlock* a, ATL.bg* strPhoneme)
		{
			ppe((ATL.bg*)((nint)a + 52), strPhoneme);
		}


		internal static unsafe CPoint* RectBottomRight(CRect* a)
		{
			return (CPoint*)((nint)a + 8);
		}

		internal static unsafe CPoint* RectTopLeft(CRect* a)
		{
			return (CPoint*)a;
		}


		/// <summary>
		/// CCacheManager fields are reached by raw byte offset: the name at 36, the size at 44 and
		/// the limit at 48. The getters below read the same offsets, so both sides must change
		/// together. This method returns 1.
		/// </summary>
		internal static unsafe int SetCacheName(CCacheManager* a, ATL.bg* strName)
		{
			ppe((ATL.bg*)((nint)a + 36), strName);
			return 1;
		}

		/// <summary>
		/// Stores the value as a signed int and echoes the argument back. GetCacheSize casts it
		/// back to uint, so the bits round-trip.
		/// </summary>
		internal static unsafe uint SetCacheSize(CCacheManager* a, uint nSize)
		{
			*(int*)((nint)a + 44) = (int)nSize;
			return nSize;
		}

		internal static unsafe uint SetCacheLimit(CCacheManager* a, uint nSize)
		{
			*(int*)((nint)a + 48) = (int)nSize;
			return nSize;
		}

		internal static unsafe void DestroyFileInfo(CFileInfo* a)
		{
			ppn((ATL.bg*)a);
		}

		internal static unsafe ATL.bg* GetCacheName(CCacheManager* a)
		{
			return (ATL.bg*)((nint)a + 36);
		}

		internal static unsafe uint GetCacheSize(CCacheManager* a)
		{
			return (uint)(*(int*)((nint)a + 44));
		}

		internal static unsafe uint GetCacheLimit(CCacheManager* a)
		{
			return (uint)(*(int*)((nint)a + 48));
		}

		/// <summary>
		/// Returns the int at byte offset 4, reinterpreted as uint.
		/// </summary>
		internal static unsafe uint GetFileManager(CCacheManager* a)
		{
			return (uint)(*(int*)((nint)a + 4));
		}


		/// <summary>
		/// Returns the int at byte offset 12. RemoveAll resets this slot to zero, and
		/// IsFileListEmpty tests the same slot.
		/// </summary>
		internal static unsafe int GetFileCount(jb* a)
		{
			return *(int*)((nint)a + 12);
		}

		internal static unsafe int IsFileListEmpty(jb* a)
		{
			return *(int*)((nint)a + 12) == 0 ? 1 : 0;
		}

		/// <summary>
		/// Walks the nodes starting from the pointer at offset 4 and runs DestroyFileInfo on the
		/// CFileInfo stored 8 bytes into each node. It then zeroes offsets 12, 16, 8 and 4, hands
		/// the block at offset 20 to pxp and clears that pointer too.
		/// </summary>
		internal static unsafe void RemoveAll(jb* a)
		{
			jb.CNode* node = (jb.CNode*)*(int*)((nint)a + 4);
			if (node != null)
			{
				do
				{
					CFileInfo* CF = (CFileInfo*)((nint)node + 8);
					DestroyFileInfo(CF);
					// The link is the node's first int. It is read after the payload at offset 8
					// is destroyed, which does not touch offset 0.
					node = (jb.CNode*)*(int*)node;
				}
				while (node != null);
			}
			*(int*)((nint)a + 12) = 0;
			*(int*)((nint)a + 16) = 0;
			*(int*)((nint)a + 8) = 0;
			*(int*)((nint)a + 4) = 0;
			CPlex* p = (CPlex*)*(int*)((nint)a + 20);
			pxp(p);
			*(int*)((nint)a + 20) = 0;
		}

		internal static unsafe __POSITION* GetHeadPosition(jb* a)
		{
			// Positions are node addresses: the head is at offset 4 and the tail at offset 8, and
			// both are zero after RemoveAll.
			return (__POSITION*)*(int*)((nint)a + 4);
		}

		internal static unsafe __POSITION* GetTailPosition(jb* a)
		{
			return (__POSITION*)*(int*)((nint)a + 8);
		}

		/// <summary>
		/// Returns the CFileInfo at byte 8 of the current node and moves *rPosition to the node's
		/// first int, the forward link. *rPosition must not be null on entry.
		/// </summary>
		internal static unsafe CFileInfo* GetNext(jb* a, __POSITION** rPosition)
		{
			jb.CNode* ppos = (jb.CNode*)*rPosition;
			*(int*)rPosition = *(int*)ppos;
			CFileInfo* result = (CFileInfo*)((nint)ppos + 8); 
			return result;
		}

		/// <summary>
		/// Same as GetNext, but follows the link at byte 4 of the node, moving backward.
		/// </summary>
		internal static unsafe CFileInfo* GetPrev(jb* a, __POSITION** rPosition)
		{
			jb.CNode* ppos = (jb.CNode*)*rPosition;
			*(int*)rPosition = *(int*)((nint)ppos + 4);
			CFileInfo* result = (CFileInfo*)((nint)ppos + 8);
			return result;
		}

		internal static unsafe CFileInfo* GetAt(jb* a, __POSITION* position)
		{
			// No bounds or null check: the position is taken as a node address and the data sits 8
			// bytes in.
			return (CFileInfo*)((nint)position + 8);
		}

		/// <summary>
		/// Always runs DestroyFileInfo, frees the memory only when bit 0 of nFlags is set, and
		/// returns the pointer in both cases. After a free, that pointer must not be dereferenced.
		/// </summary>
		internal static unsafe void* DeleteFileInfo(CFileInfo* a, uint nFlags)
		{
			DestroyFileInfo(a);
			if ((nFlags & 1) != 0)
			{
				delete((void*)a);
			}
			return a;
		}

		/// <summary>
		/// Transfers CFileInfo records as raw 16-byte blocks, in chunks of at most
		/// MaxFileInfosPerChunk records. The null, zero-count and short-read rules are the same as
		/// in SerializeInts.
		/// </summary>
		internal static unsafe void SerializeFileInfos(CArchive* ar, CFileInfo* pElements, int nCount)
		{
			if (nCount != 0 && pElements == null)
			{
				AfxThrowInvalidArgException();
			}
			if ((ar->m_nMode & 1) == 0)
			{
				uint nCounter = (uint)nCount;
				CFileInfo* psource = pElements;
				if (nCounter <= 0)
				{
					return;
				}
				do
				{
					uint nBytes;
					if (nCounter < MaxFileInfosPerChunk)
					{
						nBytes = nCounter;
					}
					else
					{
						nBytes = MaxFileInfosPerChunk;
					}
					uint size = nBytes * 16;
					pwn(ar, psource, size);
					nCounter -= nBytes;
					psource = (CFileInfo*)((nint)size + (nint)psource);
				}
				while (nCounter > 0);
			}
			else
			{
				uint nCounter = (uint)nCount;
				CFileInfo* pdest = pElements;
				if (nCounter <= 0)
				{
					return;
				}
				do
				{
					uint nBytes;
					if (nCounter < MaxFileInfosPerChunk)
					{
						nBytes = nCounter;
					}
					else
					{
						nBytes = MaxFileInfosPerChunk;
					}
					uint size = nBytes * 16;
					uint rbytes = size;
					uint raredrbytes = pwm(ar, pdest, rbytes);
					if (raredrbytes != rbytes)
					{
						AfxThrowArchiveException(ArchiveEndOfFile, null);
						return;
					}
					nCounter -= nBytes;
					pdest = (CFileInfo*)((nint)size + (nint)pdest);
				}
				while (nCounter > 0);
			}
		}

		internal static unsafe void* PlexData(CPlex* a)
		{
			// The data area starts 4 bytes past the CPlex header address.
			return (void*)((nint)a + 4);
		}

		internal static unsafe int DeleteFile(sbyte* lpFileName)
		{
			return DeleteFileA(lpFileName);
		}

		/// <summary>
		/// The CFileManager limit and threshold values are plain field stores and reads, with no
		/// range checks.
		/// </summary>
		internal static unsafe void SetFileLimit(CFileManager *a, int n)
		{
			a->nFileLimit= n;
			return;
		}


		internal static unsafe int GetFileLimit(CFileManager* a)
		{
			return a->nFileLimit;
		}

		internal static unsafe void SetLimitSize(CFileManager* a, int nLimitSize)
		{
			a->nLimitSize = nLimitSize;
		}


		internal static unsafe int GetLimitSize(CFileManager* a)
		{
			return a->nLimitSize;
		}

		internal static unsafe void SetThresholdSize(CFileManager* a, int nThresholdSize)
		{
			a->nThresholdSize = nThresholdSize;
		}

		internal static unsafe int GetThresholdSize(CFileManager* a)
		{
			return a->nThresholdSize;
		}

	}
}
