/*
 * Reads and writes native objects through fixed byte offsets, with pointer fields handled as
 * 32-bit ints, and forwards the rest to Win32 or to other Module1 routines. The dynamic arrays
 * share one layout: the data pointer is at offset 4 and the element count at offset 8, and their
 * add, index, remove and serialize paths all work from those two words. A binary tree container
 * keeps a head node at offset 24 and a count at offset 28. Its iterators pair a word copied from
 * the container with a node pointer. Window wrappers send to the handle at offset 32, and GDI and
 * event wrappers use the handle at offset 4.
 */
using System;
using System.Runtime.InteropServices;

namespace LegacyApp1
{
	internal partial class Module1
	{
		/// <summary>
		/// Valid indexes run from 0 to count-1. The slot address is index*4 bytes past the data
		/// pointer, so index 2 with data at 4096 hands ppe the address 4104. Any other index
		/// throws.
		/// </summary>
		internal static unsafe void CStringArray_SetAt(CStringArray* self, int nIndex, ATL.bg* newElement)
		{
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				Module1.ppe(nIndex * 4 + *(int*)((byte*)self + 4L), newElement);
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
			}
		}

		/// <summary>
		/// The count read before qbp runs is both the target index and the return value, so an
		/// array holding 3 strings stores the new one at index 3 and returns 3.
		/// </summary>
		internal static unsafe int CStringArray_Add(CStringArray* self, sbyte* newElement)
		{
			int num = *(int*)((byte*)self + 8L);
			Module1.qbp(self, num, newElement);
			return num;
		}

		internal static unsafe int CStringArray_Add(CStringArray* self, ATL.bg* newElement)
		{
			int num = *(int*)((byte*)self + 8L);
			Module1.qbp(self, num, newElement);
			return num;
		}

		internal static unsafe void CStringArray_RemoveAll(CStringArray* self)
		{
			Module1.qbq(self, 0, -1);
		}

		internal static unsafe int CUIntArray_GetSize(CUIntArray* self)
		{
			return *(int*)((byte*)self + 8L);
		}

		internal static unsafe int CUIntArray_Add(CUIntArray* self, uint newElement)
		{
			int num = *(int*)((byte*)self + 8L);
			Module1.qbv(self, num, newElement);
			return num;
		}

		internal static unsafe uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments)
		{
			// A direct pass-through to the ANSI FormatMessageA, returning its result unchanged.
			return Module1.FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
		}

		internal static unsafe void lkg(CEvent* self)
		{
			Module1.qcb(self, 0, 0, 0, 0);
		}

		internal static unsafe uint lkp(void* pParam)
		{
			// A null parameter returns uint.MaxValue without calling the typed overload. Otherwise
			// the pointer is reinterpreted as CFlashOwvPool* and that overload's result is
			// returned.
			bool flag = pParam == null;
			uint result;
			if (flag)
			{
				result = uint.MaxValue;
			}
			else
			{
				result = Module1.lkp((CFlashOwvPool*)pParam);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool lkt(std.fw.sentry* self)
		{
			// Only the byte at offset 4 is tested, and any nonzero value reads as true.
			return *(sbyte*)((byte*)self + 4L) != 0;
		}

		internal static unsafe int MoveFile(sbyte* lpExistingFileName, sbyte* lpNewFileName)
		{
			return Module1.MoveFileA(lpExistingFileName, lpNewFileName);
		}

		internal static unsafe long GetTime(long* _Time)
		{
			return Module1._time64(_Time);
		}

		/// <summary>
		/// The end iterator points at the head node stored at offset 24 rather than at an element,
		/// and copies the container's first word into its own first word.
		/// </summary>
		internal static unsafe std.ud.iterator* ud_End(std.ud* self, std.ud.iterator* result)
		{
			*(int*)((byte*)result + 4L) = *(int*)((byte*)self + 24L);
			*(int*)result = *(int*)self;
			return result;
		}

		internal static unsafe uint lll(std.ud* self)
		{
			// The element count sits at offset 28, right after the head pointer at offset 24.
			return (uint)(*(int*)((byte*)self + 28L));
		}

		/// <summary>
		/// A default iterator has a zero first word and no node, so passing it to either comparison
		/// raises an invalid-parameter report.
		/// </summary>
		internal static unsafe std.ud.iterator* ud_iterator_Construct(std.ud.iterator* self)
		{
			*(int*)self = 0;
			*(int*)((byte*)self + 4L) = 0;
			return self;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool ud_const_iterator_NotEquals(std.ud.const_iterator* self, std.ud.const_iterator* _Right)
		{
			// Both iterators must carry the same nonzero first word, or an invalid-parameter
			// report is raised before the node pointers at offset 4 are compared.
			uint num = (uint)(*(int*)self);
			byte b;
			if (num != 0U)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			if (b == 0 || ((int)num == *(int*)_Right ? 1 : 0) == 0)
			{
				Module1._invalid_parameter_noinfo();
			}
			return (*(int*)((byte*)self + 4L) == *(int*)((byte*)_Right + 4L) ? 1 : 0) == 0;
		}

		internal static unsafe void uh_Destruct(std.uh* self)
		{
			// Frees the block whose address is in the first word. uj_Construct and uk_Construct
			// store their 4-byte allocation there.
			Module1.delete((void*)(*(int*)self));
		}

		internal static unsafe void ui_Destruct(std.ui* self)
		{
			Module1.delete((void*)(*(int*)self));
		}

		internal static unsafe void uj_Destruct(std.uj* self)
		{
			Module1.delete((void*)(*(int*)self));
		}

		internal static unsafe void uk_Destruct(std.uk* self)
		{
			Module1.delete((void*)(*(int*)self));
		}

		/// <summary>
		/// Node layout: left link at 0, parent at 4, right at 8, value at 12, colour byte at 16 and
		/// nil-flag byte at 17. These accessors return addresses into that layout so callers can
		/// read or write in place.
		/// </summary>
		internal static unsafe sbyte* uj_Node_Isnil(std.uj._Node* _Pnode)
		{
			return (sbyte*)((byte*)_Pnode + 17L);
		}

		internal static unsafe int* uj_Node_Key(std.uj._Node* _Pnode)
		{
			// Key and value share offset 12 because the stored value is the int key itself.
			return (int*)_Pnode + 3;
		}

		internal static unsafe std.uj._Node** uj_Node_Left(std.uj._Node* _Pnode)
		{
			return (std.uj._Node**)_Pnode;
		}

		internal static unsafe std.uj._Node** uj_Node_Right(std.uj._Node* _Pnode)
		{
			return (std.uj._Node**)((byte*)_Pnode + 8L);
		}

		internal static unsafe std.ul* lmc(std.ud* self, std.ul* result, int* _Keyval)
		{
			// lmy receives the caller's result buffer, and the same pointer is returned so the
			// call can be used as an expression.
			Module1.lmy(self, result, _Keyval);
			return result;
		}

		/// <summary>
		/// Right subtrees are erased by recursion while the left spine is walked in a loop, so
		/// recursion depth follows right links only. A node with a nonzero nil flag ends each walk
		/// and is not deleted here.
		/// </summary>
		internal static unsafe void ud_EraseSubtree(std.ud* self, std.uj._Node* _Rootnode)
		{
			std.uj._Node* pnode = _Rootnode;
			if (*(sbyte*)((byte*)_Rootnode + 17L) == 0)
			{
				do
				{
					// The left link is read before the current node is deleted, because the node's
					// memory cannot be read after delete.
					Module1.ud_EraseSubtree(self, (std.uj._Node*)(*(int*)((byte*)pnode + 8L)));
					pnode = (std.uj._Node*)(*(int*)pnode);
					Module1.delete(_Rootnode);
					_Rootnode = pnode;
				}
				while (*(sbyte*)((byte*)pnode + 17L) == 0);
			}
		}

		/// <summary>
		/// The head node's left slot holds the leftmost node, its parent slot the root and its
		/// right slot the rightmost. That is why these three accessors read offsets 0, 4 and 8 of
		/// the head.
		/// </summary>
		internal static unsafe std.uj._Node** ud_Leftmost(std.ud* self)
		{
			return (std.uj._Node**)(*(int*)((byte*)self + 24L));
		}

		internal static unsafe std.uj._Node** ud_Rightmost(std.ud* self)
		{
			return (std.uj._Node**)(*(int*)((byte*)self + 24L) + 8);
		}

		internal static unsafe std.uj._Node** ud_Root(std.ud* self)
		{
			return (std.uj._Node**)(*(int*)((byte*)self + 24L) + 4);
		}

		internal static unsafe int* lmj(int* _Val)
		{
			return _Val;
		}

		internal static unsafe std.gs* gs_Construct(std.gs* self)
		{
			return self;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool ue_Less(std.ue* self, int* _Left, int* _Right)
		{
			// Strict less-than on int keys: equal keys return false in both directions.
			return (*_Left < *_Right ? 1 : 0) != 0;
		}

		/// <summary>
		/// The first word is copied from the container's first word, which the comparisons later
		/// require to match. The second word is the node pointer.
		/// </summary>
		internal static unsafe std.ud.iterator* ud_iterator_Construct(std.ud.iterator* self, std.uj._Node* _Pnode, std.ud* _Plist)
		{
			*(int*)self = 0;
			*(int*)((byte*)self + 4L) = (int)_Pnode;
			if (_Plist == null)
			{
				Module1._invalid_parameter_noinfo();
			}
			*(int*)self = *(int*)_Plist;
			return self;
		}

		internal static unsafe std.ud.iterator* llr(std.ud.iterator* self)
		{
			// The cast relies on iterator and const_iterator sharing the same two-word layout.
			Module1.lno((std.ud.const_iterator*)self);
			return self;
		}

		internal static unsafe std.ud.iterator* lmm(std.ud.iterator* self)
		{
			Module1.lnn((std.ud.const_iterator*)self);
			return self;
		}

		internal static unsafe std.ud.const_iterator* ud_const_iterator_Construct(std.ud.const_iterator* self)
		{
			*(int*)self = 0;
			*(int*)((byte*)self + 4L) = 0;
			return self;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static unsafe bool ud_const_iterator_Equals(std.ud.const_iterator* self, std.ud.const_iterator* _Right)
		{
			// Applies the same first-word check as NotEquals, then returns true when the node
			// pointers match.
			uint num = (uint)(*(int*)self);
			byte b;
			if (num != 0U)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			if (b == 0 || ((int)num == *(int*)_Right ? 1 : 0) == 0)
			{
				Module1._invalid_parameter_noinfo();
			}
			return (*(int*)((byte*)self + 4L) == *(int*)((byte*)_Right + 4L) ? 1 : 0) != 0;
		}

		internal static unsafe std.uj._Node* ud_const_iterator_GetNode(std.ud.const_iterator* self)
		{
			return (std.uj._Node*)(*(int*)((byte*)self + 4L));
		}

		internal static unsafe std.um* lmr(std.um* self)
		{
			*(int*)self = 0;
			return self;
		}

		internal static unsafe std.un* lms(std.un* self)
		{
			*(int*)self = 0;
			return self;
		}

		internal static unsafe sbyte* uj_Node_Color(std.uj._Node* _Pnode)
		{
			return (sbyte*)((byte*)_Pnode + 16L);
		}

		internal static unsafe std.uj._Node** uj_Node_Parent(std.uj._Node* _Pnode)
		{
			return (std.uj._Node**)((byte*)_Pnode + 4L);
		}

		internal static unsafe int* uj_Node_Value(std.uj._Node* _Pnode)
		{
			return (int*)_Pnode + 3;
		}

		internal static unsafe uint ud_MaxSize(std.ud* self)
		{
			// A fixed limit, independent of the container's contents.
			return 1073741823U;
		}

		internal static unsafe void uo_Deallocate(std.uo* self, std.uj._Node* _Ptr, uint _Count)
		{
			// The count is ignored, and a single delete frees the node.
			Module1.delete(_Ptr);
		}

		internal static unsafe void lnf(std.uo* self, std.uj._Node* _Ptr)
		{
		}

		internal static unsafe void lng(std.up* self, std.uj._Node** _Ptr)
		{
		}

		internal static unsafe std.ud.const_iterator* ud_const_iterator_Construct(std.ud.const_iterator* self, std.uj._Node* _Pnode, std.ud* _Plist)
		{
			*(int*)self = 0;
			*(int*)((byte*)self + 4L) = (int)_Pnode;
			if (_Plist == null)
			{
				Module1._invalid_parameter_noinfo();
			}
			*(int*)self = *(int*)_Plist;
			return self;
		}

		internal static unsafe std.ud.const_iterator* lnh(std.ud.const_iterator* self)
		{
			Module1.lno(self);
			return self;
		}

		internal static unsafe std.ud.const_iterator* lni(std.ud.const_iterator* self)
		{
			Module1.lnn(self);
			return self;
		}

		/// <summary>
		/// A new node starts with its nil flag cleared. The value is copied out of *_Val, so _Val
		/// stays the caller's.
		/// </summary>
		internal static unsafe std.uj._Node* uj_Node_Construct(std.uj._Node* self, std.uj._Node* _Larg, std.uj._Node* _Parg, std.uj._Node* _Rarg, int* _Val, sbyte _Carg)
		{
			*(int*)self = (int)_Larg;
			*(int*)((byte*)self + 4L) = (int)_Parg;
			*(int*)((byte*)self + 8L) = (int)_Rarg;
			*(int*)((byte*)self + 12L) = *_Val;
			*(sbyte*)((byte*)self + 16L) = _Carg;
			*(sbyte*)((byte*)self + 17L) = 0;
			return self;
		}

		internal static unsafe std.uj* uj_Construct(std.uj* self, std.ue* _Parg, std.gs* _Al)
		{
			// A 4-byte block is allocated and filled with the container's address, and the
			// container's first word then points at the block. If @new returns null, that word
			// becomes null. The finally frees the block only when flag was never set.
			void* ptr = Module1.@new(4U);
			std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
			std._Aux_cont* ptr3 = null;
			bool flag = false;
			try
			{
				if (ptr != null)
				{
					*(int*)ptr = (int)self;
					ptr3 = (std._Aux_cont*)ptr;
					flag = true;
				}
				else
				{
					ptr3 = null;
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					Module1.delete(ptr2, ptr);
				}
			}
			*(int*)self = (int)ptr3;
			return self;
		}

		internal static unsafe void up_ConstructElement(std.up* self, std.uj._Node** _Ptr, std.uj._Node** _Val)
		{
			// A null slot is skipped. Otherwise the pointer value at _Val is copied into the slot.
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
			}
		}

		internal static unsafe std.uk* uk_Construct(std.uk* self, std.ue _Parg, std.gs* _Al)
		{
			void* ptr = Module1.@new(4U);
			std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
			std._Aux_cont* ptr3 = null;
			bool flag = false;
			try
			{
				if (ptr != null)
				{
					*(int*)ptr = (int)self;
					ptr3 = (std._Aux_cont*)ptr;
					flag = true;
				}
				else
				{
					ptr3 = null;
					flag = true;
				}
			}
			finally
			{
				if (!flag)
				{
					Module1.delete(ptr2, ptr);
				}
			}
			*(int*)self = (int)ptr3;
			return self;
		}

		internal static unsafe void Distance(std.ud.iterator _First, std.ud.iterator _Last, uint* _Off)
		{
			// A default bidirectional tag selects the loc overload for that category, and the
			// distance comes back through _Off.
			std.bidirectional_iterator_tag bidirectional_iterator_tag = default(std.bidirectional_iterator_tag);
			Module1.loc(_First, _Last, _Off, bidirectional_iterator_tag);
		}

		internal static unsafe void lnv(std.uj._Node* _Ptr)
		{
		}

		internal static unsafe void lnw(std.uj._Node** _Ptr)
		{
		}

		internal static unsafe std.up* up_Construct(std.up* self, std.gs* allocator)
		{
			return self;
		}

		internal static unsafe std.uo* uo_Construct(std.uo* self, std.gs* allocator)
		{
			return self;
		}

		internal static unsafe void ConstructElement(std.uj._Node** _Ptr, std.uj._Node** _Val)
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
			}
		}

		internal static unsafe std.bidirectional_iterator_tag* GetIteratorCategory(std.bidirectional_iterator_tag* self, std.ud.iterator* iterator)
		{
			return self;
		}

		internal static unsafe int lod(CSingleLock* self)
		{
			return *(int*)((byte*)self + 8L);
		}

		/// <summary>
		/// An element is 8 bytes, a colour word then a length, matching the 8-byte stride used by
		/// lq and by SerializeElements.
		/// </summary>
		internal static unsafe CGradElement* CGradElement_Construct(CGradElement* self, uint color, int length)
		{
			*(int*)self = (int)color;
			*(int*)((byte*)self + 4L) = length;
			return self;
		}

		internal static unsafe CPalette* CGradient_GetPalette(CGradient* self)
		{
			// lou runs before the palette embedded at offset 28 is handed out.
			Module1.lou(self);
			return (CPalette*)((byte*)self + 28L);
		}

		internal static unsafe void CGradient_SetStretchFactor(CGradient* self, float flStretchFactor)
		{
			// Factors below 1 are raised to 1, so 0.5 is stored as 1.0 at offset 60. A NaN fails
			// the comparison and is stored as given.
			if (flStretchFactor < 1f)
			{
				flStretchFactor = 1f;
			}
			*(float*)((byte*)self + 60L) = flStretchFactor;
		}

		internal static unsafe int jd_GetSize(jd* self)
		{
			return *(int*)((byte*)self + 8L);
		}

		internal static unsafe int jd_Add(jd* self, double* newElement)
		{
			int num = *(int*)((byte*)self + 8L);
			Module1.lpt(self, num, newElement);
			return num;
		}

		/// <summary>
		/// Uses the same bounds check and 8-byte stride as ElementAt. AfxThrowInvalidArgException
		/// throws, so the null assignment after it is not reached in normal MFC flow.
		/// </summary>
		internal static unsafe double* jd_GetAt(jd* self, int nIndex)
		{
			double* result;
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				result = (double*)(nIndex * 8 + *(int*)((byte*)self + 4L));
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
				result = null;
			}
			return result;
		}

		internal static unsafe void jd_Serialize(jd* self, CArchive* archive)
		{
			// Bit 0 of the archive word at offset 24 picks the branch. When it is clear, the count
			// at offset 8 goes to pwp. When it is set, pwo supplies a count that loz receives
			// together with -1.
			if ((*(int*)((byte*)archive + 24L) & 1) == 0)
			{
				Module1.pwp(archive, (uint)(*(int*)((byte*)self + 8L)));
			}
			else
			{
				uint num = Module1.pwo(archive);
				Module1.loz(self, (int)num, -1);
			}
			// The data pointer and count are reread after loz, so the element transfer uses
			// whatever loz left in them.
			Module1.SerializeElements(archive, (double*)(*(int*)((byte*)self + 4L)), *(int*)((byte*)self + 8L));
		}

		internal static unsafe int lq_GetSize(lq* self)
		{
			return *(int*)((byte*)self + 8L);
		}

		internal static unsafe CGradElement* lq_GetAt(lq* self, int nIndex)
		{
			CGradElement* result;
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				result = (CGradElement*)(nIndex * 8 + *(int*)((byte*)self + 4L));
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
				result = null;
			}
			return result;
		}

		internal static unsafe int lq_Add(lq* self, CGradElement* newElement)
		{
			int num = *(int*)((byte*)self + 8L);
			Module1.lpx(self, num, newElement);
			return num;
		}

		internal static unsafe CGradElement* lq_ElementAt(lq* self, int nIndex)
		{
			CGradElement* result;
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				result = (CGradElement*)(nIndex * 8 + *(int*)((byte*)self + 4L));
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
				result = null;
			}
			return result;
		}

		/// <summary>
		/// The end index is nIndex + nCount, and the checks end &gt;= nIndex and end &gt;= nCount
		/// reject sums that wrapped past int.MaxValue. Example: size 10, nIndex 2 and nCount 3 give
		/// end 5. The 5 trailing elements (40 bytes) move from slot 5 to slot 2, and the count
		/// drops to 7.
		/// </summary>
		internal static unsafe void lq_RemoveAt(lq* self, int nIndex, int nCount)
		{
			int num = nIndex + nCount;
			if (nIndex >= 0 && nCount >= 0)
			{
				int num2 = *(int*)((byte*)self + 8L);
				if (num <= num2 && num >= nIndex && num >= nCount)
				{
					int num3 = num2 - num;
					// Removing through the last element leaves no tail, so no bytes move and only
					// the count changes.
					if (num3 != 0)
					{
						uint cb = (uint)(num3 * 8);
						int num4 = *(int*)((byte*)self + 4L);
						int num5 = num * 8;
						Module1.jvt(nIndex * 8 + num4, cb, num5 + num4, cb);
					}
					*(int*)((byte*)self + 8L) = *(int*)((byte*)self + 8L) - nCount;
					return;
				}
			}
			// Negative arguments, a range past the end and an overflowed sum all reach this throw.
			Module1.AfxThrowInvalidArgException();
		}

		internal static unsafe void lq_Serialize(lq* self, CArchive* archive)
		{
			if ((*(int*)((byte*)archive + 24L) & 1) == 0)
			{
				Module1.pwp(archive, (uint)(*(int*)((byte*)self + 8L)));
			}
			else
			{
				uint num = Module1.pwo(archive);
				Module1.lpv(self, (int)num, -1);
			}
			Module1.SerializeElements(archive, (CGradElement*)(*(int*)((byte*)self + 4L)), *(int*)((byte*)self + 8L));
		}

		internal static unsafe double* jd_ElementAt(jd* self, int nIndex)
		{
			double* result;
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				result = (double*)(nIndex * 8 + *(int*)((byte*)self + 4L));
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
				result = null;
			}
			return result;
		}

		internal static unsafe void SerializeElements(CArchive* ar, double* pElements, int nCount)
		{
			// A zero count accepts a null pointer, but a nonzero count with a null pointer throws.
			if (nCount != 0 && pElements == null)
			{
				Module1.AfxThrowInvalidArgException();
			}
			if ((*(int*)((byte*)ar + 24L) & 1) == 0)
			{
				uint num = (uint)nCount;
				while (num > 0U)
				{
					uint num2;
					// Elements go in chunks of at most 268435455, whose byte size of 2147483640
					// still fits below int.MaxValue. For example, 300000000 doubles go as
					// 268435455 and then 31564545.
					if (num < 268435455U)
					{
						num2 = num;
					}
					else
					{
						num2 = 268435455U;
					}
					Module1.pwn(ar, pElements, num2 * 8U);
					num -= num2;
					// Advances by num2 elements: the chunk's byte count divided by 8 is the number
					// of doubles.
					pElements += (ulong)(num2 * 8U) / 8uL;
				}
			}
			else
			{
				uint num = (uint)nCount;
				while (num > 0U)
				{
					uint num2;
					if (num < 268435455U)
					{
						num2 = num;
					}
					else
					{
						num2 = 268435455U;
					}
					uint cb = num2 * 8U;
					// A read that returns fewer bytes than requested raises an archive exception
					// and leaves the loop.
					bool flag3 = Module1.pwm(ar, pElements, cb) == cb;
					if (!flag3)
					{
						Module1.AfxThrowArchiveException(3, null);
						break;
					}
					num -= num2;
					pElements += (ulong)(num2 * 8U) / 8uL;
				}
			}
		}

		internal static unsafe void SerializeElements(CArchive* ar, CGradElement* pElements, int nCount)
		{
			if (nCount != 0 && pElements == null)
			{
				Module1.AfxThrowInvalidArgException();
			}
			if ((*(int*)((byte*)ar + 24L) & 1) == 0)
			{
				uint num = (uint)nCount;
				while (num > 0U)
				{
					uint num2;
					if (num < 268435455U)
					{
						num2 = num;
					}
					else
					{
						num2 = 268435455U;
					}
					Module1.pwn(ar, pElements, num2 * 8U);
					num -= num2;
					// Advances the pointer by num2 * 8 bytes, one 8-byte CGradElement per counted
					// element.
					pElements = (CGradElement*)((byte*)pElements + num2 * 8U);
				}
			}
			else
			{
				uint num = (uint)nCount;
				while (num > 0U)
				{
					uint num2;
					if (num < 268435455U)
					{
						num2 = num;
					}
					else
					{
						num2 = 268435455U;
					}
					uint cb = num2 * 8U;
					bool flag3 = Module1.pwm(ar, pElements, cb) == cb;
					if (!flag3)
					{
						Module1.AfxThrowArchiveException(3, null);
						break;
					}
					num -= num2;
					pElements = (CGradElement*)((byte*)pElements + num2 * 8U);
				}
			}
		}

		internal static unsafe int CPalette_CreatePalette(CPalette* self, tagLOGPALETTE* lpLogPalette)
		{
			// The new palette handle and this object go to pov, and pov's result is returned.
			return Module1.pov((CGdiObject*)self, (void*)Module1.CreatePalette(lpLogPalette));
		}

		internal static unsafe int CDWordArray_Add(CDWordArray* self, uint newElement)
		{
			int num = *(int*)((byte*)self + 8L);
			Module1.qdd(self, num, newElement);
			return num;
		}

		internal static unsafe int CDWordArray_GetSize(CDWordArray* self)
		{
			return *(int*)((byte*)self + 8L);
		}

		internal static unsafe uint CDC_RealizePalette(CDC* self)
		{
			// RealizePalette receives the DC handle stored at offset 4.
			return Module1.RealizePalette(*(int*)((byte*)self + 4L));
		}

		internal static unsafe uint* CDWordArray_GetAt(CDWordArray* self, int nIndex)
		{
			uint* result;
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				result = (uint*)(nIndex * 4 + *(int*)((byte*)self + 4L));
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
				result = null;
			}
			return result;
		}

		internal static unsafe uint* CDWordArray_ElementAt(CDWordArray* self, int nIndex)
		{
			uint* result;
			if (nIndex >= 0 && nIndex < *(int*)((byte*)self + 8L))
			{
				result = (uint*)(nIndex * 4 + *(int*)((byte*)self + 4L));
			}
			else
			{
				Module1.AfxThrowInvalidArgException();
				result = null;
			}
			return result;
		}

		internal static unsafe void CIntensityDlg_DoDataExchange(CIntensityDlg* self, CDataExchange* pDX)
		{
			// Binds three control IDs to controls embedded in the dialog at fixed offsets.
			Module1.DDX_Control(pDX, 1070, (CWnd*)((byte*)self + 516L));
			Module1.DDX_Control(pDX, 1069, (CWnd*)((byte*)self + 432L));
			Module1.DDX_Control(pDX, 1066, (CWnd*)((byte*)self + 164L));
		}

		internal static unsafe AFX_MSGMAP* CIntensityDlg_GetMessageMap(CIntensityDlg* self)
		{
			return Module1.lqq();
		}

		internal static unsafe void lqu(CIntensityDlg* self, uint nSBCode, uint nPos, CScrollBar* pScrollBar)
		{
			// The position is kept at offset 416 and its maximum at 424. Codes 0 and 1 step by
			// one, 2 and 3 by five, and 4 and 5 take nPos. Any other code leaves the position
			// unchanged. Example: position 3 with code 2 gives -2, clamped to 0. With maximum 10,
			// position 8 and code 3 give 13, clamped to 10.
			int num = *(int*)((byte*)self + 416L);
			int num2 = num;
			uint num3 = nSBCode;
			switch (num3)
			{
			case 0U:
				num--;
				break;
			case 1U:
				num++;
				break;
			case 2U:
				num -= 5;
				break;
			case 3U:
				num += 5;
				break;
			case 4U:
			case 5U:
				num = (int)nPos;
				break;
			}
			if (num < 0)
			{
				*(int*)((byte*)self + 416L) = 0;
			}
			else
			{
				int num4 = *(int*)((byte*)self + 424L);
				if (num > num4)
				{
					*(int*)((byte*)self + 416L) = num4;
				}
				else
				{
					*(int*)((byte*)self + 416L) = num;
				}
			}
			int num5 = *(int*)((byte*)self + 416L);
			// The scroll bar at handle 464 and lrc are updated only when the clamped position
			// changed, so further clicks at a limit change nothing. qdh is called in every case.
			if (num2 != num5)
			{
				Module1.SetScrollPos(*(int*)((byte*)self + 464L), 2, num5, 1);
				Module1.lrc(self, *(int*)((byte*)self + 416L));
			}
			Module1.qdh((CWnd*)self, nSBCode, nPos, pScrollBar);
		}

		internal static unsafe void lqw(CIntensityDlg* self)
		{
		}

		internal static unsafe void lqx(CIntensityDlg* self)
		{
		}

		internal static unsafe void lqy(CIntensityDlg* self)
		{
			Module1.pqd((CDialog*)self);
		}

		internal static unsafe void lqz(CIntensityDlg* self)
		{
			Module1.pqd((CDialog*)self);
		}

		internal static unsafe void CIntensityDlg_OnLButtonDown(CIntensityDlg* self, uint nFlags, CPoint point)
		{
			Module1.CLCBmpDialog_OnLButtonDown((CLCBmpDialog*)self, nFlags, point);
		}

		internal static unsafe int CIntensityDlg_OnMouseWheel(CIntensityDlg* self, uint nFlags, short zDelta, CPoint pt)
		{
			int num = *(int*)((byte*)self + 416L);
			int num2 = num;
			// A positive wheel delta lowers the position by one, and zero or negative raises it.
			// The result then gets the same clamp to 0 and the maximum at offset 424 as lqu.
			if (zDelta > 0)
			{
				num--;
			}
			else
			{
				num++;
			}
			if (num < 0)
			{
				*(int*)((byte*)self + 416L) = 0;
			}
			else
			{
				int num3 = *(int*)((byte*)self + 424L);
				if (num > num3)
				{
					*(int*)((byte*)self + 416L) = num3;
				}
				else
				{
					*(int*)((byte*)self + 416L) = num;
				}
			}
			int num4 = *(int*)((byte*)self + 416L);
			if (num2 != num4)
			{
				Module1.SetScrollPos(*(int*)((byte*)self + 464L), 2, num4, 1);
				Module1.lrc(self, *(int*)((byte*)self + 416L));
			}
			return Module1.pvi((CWnd*)self);
		}

		internal static unsafe void* CGdiObject_GetSafeHandle(CGdiObject* self)
		{
			// A null object yields a null handle instead of a dereference.
			int result;
			if (self == null)
			{
				result = 0;
			}
			else
			{
				result = *(int*)((byte*)self + 4L);
			}
			return (void*)result;
		}

		internal static unsafe int CWnd_OnMouseWheel(CWnd* self, uint nFlags, short zDelta, CPoint pt)
		{
			return Module1.pvi(self);
		}

		internal static unsafe int CScrollBar_SetScrollPos(CScrollBar* self, int nPos, int bRedraw)
		{
			return Module1.SetScrollPos(*(int*)((byte*)self + 32L), 2, nPos, bRedraw);
		}

		internal static unsafe int CScrollBar_SetScrollInfo(CScrollBar* self, tagSCROLLINFO* lpScrollInfo, int bRedraw)
		{
			return Module1.qdi((CWnd*)self, 2, lpScrollInfo, bRedraw);
		}

		internal static unsafe int CScrollBar_EnableScrollBar(CScrollBar* self, uint nArrowFlags)
		{
			return Module1.EnableScrollBar(*(int*)((byte*)self + 32L), 2U, nArrowFlags);
		}

		internal static unsafe int CEvent_PulseEvent(CEvent* self)
		{
			return Module1.PulseEvent(*(int*)((byte*)self + 4L));
		}

		internal static unsafe void lrl(CInterInstanceComm* self, ATL.bg* strData)
		{
			Module1.ppn(strData);
		}

		/// <summary>
		/// These font getters return a CFont embedded at a fixed offset, some choosing between two
		/// by an int field at offset 8, 12 or 20. For example, lsf returns offset 152 when the
		/// field at 20 equals 1 and offset 160 for any other value.
		/// </summary>
		internal static unsafe CFont* lse(CLanguageOption* self)
		{
			return (CFont*)((byte*)self + 144L);
		}

		internal static unsafe CFont* lsf(CLanguageOption* self)
		{
			bool flag = *(int*)((byte*)self + 20L) == 1;
			CFont* result;
			if (flag)
			{
				result = (CFont*)((byte*)self + 152L);
			}
			else
			{
				result = (CFont*)((byte*)self + 160L);
			}
			return result;
		}

		internal static unsafe CFont* lsg(CLanguageOption* self)
		{
			bool flag = *(int*)((byte*)self + 8L) == 0;
			CFont* result;
			if (flag)
			{
				result = (CFont*)((byte*)self + 104L);
			}
			else
			{
				result = (CFont*)((byte*)self + 112L);
			}
			return result;
		}

		internal static unsafe CFont* lsh(CLanguageOption* self)
		{
			bool flag = *(int*)((byte*)self + 12L) == 2;
			CFont* result;
			if (flag)
			{
				result = (CFont*)((byte*)self + 136L);
			}
			else
			{
				result = (CFont*)((byte*)self + 128L);
			}
			return result;
		}

		internal static unsafe CFont* lsi(CLanguageOption* self)
		{
			return (CFont*)((byte*)self + 80L);
		}

		internal static unsafe CFont* lsj(CLanguageOption* self)
		{
			bool flag = *(int*)((byte*)self + 20L) == 1;
			CFont* result;
			if (flag)
			{
				result = (CFont*)((byte*)self + 88L);
			}
			else
			{
				result = (CFont*)((byte*)self + 96L);
			}
			return result;
		}

		internal static unsafe CFont* lsk(CLanguageOption* self)
		{
			bool flag = *(int*)((byte*)self + 8L) == 0;
			CFont* result;
			if (flag)
			{
				result = (CFont*)((byte*)self + 48L);
			}
			else
			{
				result = (CFont*)((byte*)self + 56L);
			}
			return result;
		}

		internal static unsafe CFont* lsl(CLanguageOption* self)
		{
			bool flag = *(int*)((byte*)self + 12L) == 2;
			CFont* result;
			if (flag)
			{
				result = (CFont*)((byte*)self + 72L);
			}
			else
			{
				result = (CFont*)((byte*)self + 64L);
			}
			return result;
		}

		internal static unsafe CGraderBase* CLanguageOption_GetGrader(CLanguageOption* self, int nSubL2Type)
		{
			CGraderBase* result;
			// Subtypes 1 and 2 share the grader at 3432, and 3 uses the one at 40712. Any other
			// value, including 0 or a negative one, falls back to 168.
			switch (nSubL2Type)
			{
			case 1:
			case 2:
				result = (CGraderBase*)((byte*)self + 3432L);
				break;
			case 3:
				result = (CGraderBase*)((byte*)self + 40712L);
				break;
			default:
				result = (CGraderBase*)((byte*)self + 168L);
				break;
			}
			return result;
		}

		internal static unsafe CFont* lsn(CLanguageOption* self)
		{
			return (CFont*)((byte*)self + 40688L);
		}

		internal static unsafe CFont* lso(CLanguageOption* self)
		{
			return (CFont*)((byte*)self + 40696L);
		}

		internal static unsafe CFont* lsp(CLanguageOption* self)
		{
			return (CFont*)((byte*)self + 40704L);
		}

		internal static unsafe CFont* lsq(CLanguageOption* self)
		{
			// Returns the same offset as lso, so both give the same font object.
			return (CFont*)((byte*)self + 40696L);
		}

		internal static unsafe AFX_MSGMAP* CLCBmpButton_GetMessageMap(CLCBmpButton* self)
		{
			return Module1.lsu();
		}

		internal static unsafe int CLCBmpButton_OnEraseBkgnd(CLCBmpButton* self, CDC* pDC)
		{
			return 1;
		}

		internal static unsafe void CLCBmpButton_SetButtonInfo(CLCBmpButton* self, HBITMAP__* hBitmap, uint nWidth, uint nHeight, uint nPosX, uint nPosY)
		{
			// A null bitmap keeps the one stored at offset 92, while width, height and position
			// are always overwritten.
			if (hBitmap != null)
			{
				*(int*)((byte*)self + 92L) = (int)hBitmap;
			}
			*(int*)((byte*)self + 96L) = (int)nWidth;
			*(int*)((byte*)self + 100L) = (int)nHeight;
			*(int*)((byte*)self + 240L) = (int)nPosX;
			*(int*)((byte*)self + 244L) = (int)nPosY;
		}

		internal static unsafe void CLCBmpButton_SetButtonInfo(CLCBmpButton* self, void* pBtnInfo)
		{
			// The buffer is read as five ints in order: bitmap, width, height, x and y. Unlike the
			// other overload, a zero bitmap value here does overwrite, and a null buffer changes
			// nothing.
			if (pBtnInfo != null)
			{
				*(int*)((byte*)self + 92L) = *(int*)pBtnInfo;
				*(int*)((byte*)self + 96L) = *((int*)pBtnInfo + 1);
				*(int*)((byte*)self + 100L) = *((int*)pBtnInfo + 2);
				*(int*)((byte*)self + 240L) = *((int*)pBtnInfo + 3);
				*(int*)((byte*)self + 244L) = *((int*)pBtnInfo + 4);
			}
		}

		internal static unsafe void lsx(CLCBmpButton* self)
		{
			// The position from offsets 240 and 244 and the size from 96 and 100 reach qdr in x,
			// y, width, height order.
			Module1.qdr((CWnd*)self, 0, *(int*)((byte*)self + 240L), *(int*)((byte*)self + 244L), *(int*)((byte*)self + 96L), *(int*)((byte*)self + 100L), 64U);
		}

		internal static unsafe void CLCBmpButton_SetTransparent(CLCBmpButton* self, int bTransparent, uint clrTransparent)
		{
			*(int*)((byte*)self + 84L) = bTransparent;
			// Turning transparency off leaves the last colour at offset 88 in place.
			if (bTransparent != 0)
			{
				*(int*)((byte*)self + 88L) = (int)clrTransparent;
			}
		}

		internal static unsafe void TransparentStretchBlt(HDC__* hDC, uint x, uint y, uint cx, uint cy, HBITMAP__* hBmp, uint xOrg, uint yOrg, uint cxSrc, uint cySrc, uint cr)
		{
			// A null bitmap draws nothing and creates no DCs.
			bool flag = 0 == (long)((ulong)((UIntPtr)((void*)hBmp)));
			if (!flag)
			{
				HDC__* ptr = Module1.CreateCompatibleDC(hDC);
				HDC__* ptr2 = Module1.CreateCompatibleDC(hDC);
				HDC__* ptr3 = Module1.CreateCompatibleDC(hDC);
				Module1.SelectObject(ptr, hBmp);
				// This bitmap comes from a fresh memory DC, so by GDI default it is monochrome.
				// The blit from the source with its background set to cr therefore produces a mask
				// that separates pixels of colour cr from all others.
				HBITMAP__* value = Module1.CreateCompatibleBitmap(ptr2, (int)cxSrc, (int)cySrc);
				Module1.SelectObject(ptr2, value);
				HBITMAP__* ptr4 = Module1.CreateCompatibleBitmap(hDC, (int)cxSrc, (int)cySrc);
				Module1.SelectObject(ptr3, ptr4);
				uint bkColor = Module1.SetBkColor(ptr, cr);
				Module1.BitBlt(ptr2, 0, 0, (int)cxSrc, (int)cySrc, ptr, (int)xOrg, (int)yOrg, 13369376U);
				// The source's background colour is restored right after the mask is made, before
				// the colour copy into the work DC.
				Module1.SetBkColor(ptr, bkColor);
				Module1.BitBlt(ptr3, 0, 0, (int)cxSrc, (int)cySrc, ptr, (int)xOrg, (int)yOrg, 13369376U);
				// A brush in hDC's background colour is selected into the work DC with black text
				// and a white background, so the following blit from the mask acts against known
				// colours. The work bitmap is then stretched from cxSrc by cySrc to cx by cy on
				// hDC.
				HBRUSH__* ptr5 = Module1.CreateSolidBrush(Module1.GetBkColor(hDC));
				HBRUSH__* value2 = (HBRUSH__*)Module1.SelectObject(ptr3, ptr5);
				uint textColor = Module1.SetTextColor(ptr3, 0U);
				uint bkColor2 = Module1.SetBkColor(ptr3, 16777215U);
				Module1.BitBlt(ptr3, 0, 0, (int)cxSrc, (int)cySrc, ptr2, 0, 0, 14812998U);
				Module1.StretchBlt(hDC, (int)x, (int)y, (int)cx, (int)cy, ptr3, 0, 0, (int)cxSrc, (int)cySrc, 13369376U);
				// The work DC's colours and original brush are restored before the new brush is
				// deleted. The DCs are deleted before the bitmaps that were selected into them.
				Module1.SetTextColor(ptr3, textColor);
				Module1.SetBkColor(ptr3, bkColor2);
				Module1.SelectObject(ptr3, value2);
				Module1.DeleteObject(ptr5);
				Module1.DeleteDC(ptr3);
				Module1.DeleteDC(ptr);
				Module1.DeleteDC(ptr2);
				Module1.DeleteObject(ptr4);
				Module1.DeleteObject(value);
			}
		}

		/// <summary>
		/// Clears the field at offset 116, invalidates the whole client area with erase, and
		/// returns 0.
		/// </summary>
		internal static unsafe int ltg(CLCBmpButton* self, uint wParam, int lParam)
		{
			*(int*)((byte*)self + 116L) = 0;
			Module1.InvalidateRect(*(int*)((byte*)self + 32L), null, 1);
			return 0;
		}

		internal static unsafe void CLCBmpButton_OnKillFocus(CLCBmpButton* self, CWnd* pNewWnd)
		{
			// Capture is released only if this window's handle at offset 32 holds it, and only
			// then is the field at 232 cleared. ltj, by contrast, clears that field every time.
			if ((int)Module1.GetCapture() == *(int*)((byte*)self + 32L))
			{
				Module1.ReleaseCapture();
				*(int*)((byte*)self + 232L) = 0;
			}
			Module1.pvi((CWnd*)self);
		}

		internal static unsafe int ltj(CLCBmpButton* self)
		{
			if ((int)Module1.GetCapture() == *(int*)((byte*)self + 32L))
			{
				Module1.ReleaseCapture();
			}
			*(int*)((byte*)self + 232L) = 0;
			return 0;
		}

		internal static unsafe void CWnd_OnKillFocus(CWnd* self, CWnd* pNewWnd)
		{
			Module1.pvi(self);
		}

		internal static unsafe void CToolTipCtrl_Activate(CToolTipCtrl* self, int bActivate)
		{
			// Each of these wrappers sends one message to the control handle at offset 32 through
			// SendMessageA. The argument goes as wParam, except in RelayEvent, where the message
			// pointer goes as lParam.
			Module1.SendMessageA(*(int*)((byte*)self + 32L), 1025U, (uint)bActivate, 0);
		}

		internal static unsafe void ltm(CWnd* self, uint nFlags, CPoint point)
		{
			Module1.pvi(self);
		}

		internal static unsafe void CButton_SetState(CButton* self, int bHighlight)
		{
			Module1.SendMessageA(*(int*)((byte*)self + 32L), 243U, (uint)bHighlight, 0);
		}

		internal static unsafe uint CButton_GetState(CButton* self)
		{
			return (uint)Module1.SendMessageA(*(int*)((byte*)self + 32L), 242U, 0U, 0);
		}

		internal static unsafe void ltp(CWnd* self, uint nFlags, CPoint point)
		{
			Module1.pvi(self);
		}

		internal static unsafe void CButton_SetCheck(CButton* self, int nCheck)
		{
			Module1.SendMessageA(*(int*)((byte*)self + 32L), 241U, (uint)nCheck, 0);
		}

		internal static unsafe void ltr(CWnd* self, uint nFlags, CPoint point)
		{
			Module1.pvi(self);
		}

		internal static unsafe void CToolTipCtrl_RelayEvent(CToolTipCtrl* self, tagMSG* lpMsg)
		{
			Module1.SendMessageA(*(int*)((byte*)self + 32L), 1031U, 0U, (int)lpMsg);
		}

		internal static unsafe CFont* FontFromHandle(HFONT__* hFont)
		{
			return (CFont*)Module1.pvu((void*)hFont);
		}

		internal static unsafe CFont* CWnd_GetFont(CWnd* self)
		{
			// The font handle comes back as the SendMessageA result and goes through pvu, the same
			// path FontFromHandle uses.
			return (CFont*)Module1.pvu((void*)Module1.SendMessageA(*(int*)((byte*)self + 32L), 49U, 0U, 0));
		}
	}
}
