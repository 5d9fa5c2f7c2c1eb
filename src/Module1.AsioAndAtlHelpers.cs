/*
 * Helpers that work directly on raw memory for socket, resolver and timer objects, a vector of
 * 84-byte entries with checked iterators, shared-pointer parts, COM and registry wrappers, and two
 * dialogs. The vector keeps begin, end and capacity-end at offsets 12, 16 and 20, with its
 * allocator at 8. Size, capacity, indexing, iterator building and ahc dereferencing all read these
 * words, and only ahl_Buy and ahl_Tidy write them here. Iterators hold the container's first word
 * plus an element pointer, and failed checks call _invalid_parameter_noinfo. The handler allocate,
 * deallocate and invoke helpers forward to qhn, qho and qir, recasting ahv handlers as io_handler
 * pointers.
 */
using System;
using boost;
using boost.asio;

partial class Module1
{
	internal static unsafe void DeallocateHandlerMemory(void* p, uint s, boost.asio.zh.timer_handler* h)
	{
		// Passes the pointer, size and timer handler straight to qho, so memory returned here goes
		// back through the same routine as the other deallocation helpers.
		qho(p, s, h);
	}

	internal static unsafe void ahb_Destruct(boost.asio.ip.ahb* a)
	{
		// The ahb object is handled as an ahe, so construction through ahb_Construct and teardown
		// here use the same base layout.
		omh((boost.asio.ahe*)a);
	}

	internal static unsafe void ahc_Destruct(boost.asio.ip.ahc* a)
	{
		// An ahc is torn down as an ahd, meaning its first two words are the pointer and count
		// pair that ahd_Construct zeroes.
		omc((boost.ahd*)a);
	}

	internal static unsafe boost.asio.ip.ahb* ahb_Construct(boost.asio.ip.ahb* a, boost.asio.io_service* io_service)
	{
		onm((boost.asio.ahe*)a, io_service);
		return a;
	}

	/// <summary>
	/// Does nothing; no state in the ace object is released here.
	/// </summary>
	internal static unsafe void omj(boost.detail.ace* a)
	{
	}

	internal static unsafe void* oml(boost.detail.ace* a)
	{
		// Returns the address 16 bytes past the start of the ace object, without reading anything
		// stored there.
		return (void*)((nint)a + 16);
	}

	internal static unsafe boost.asio.ip.ahf* ahc_Dereference(boost.asio.ip.ahc* a)
	{
		// The ahc's first word points to the ahl vector it walks, and the word at offset 8 is the
		// element index.
		std.ahl* b = *(int*)a;
		uint c = (uint)(*(int*)((nint)a + 8));
		// The index must be below (end - begin) / 84. For example, begin 1000 and end 1252 give 3
		// entries, so index 3 fails the check.
		if (c >= (uint)((*(int*)((nint)b + 16) - *(int*)((nint)b + 12)) / 84))
		{
			_invalid_parameter_noinfo();
		}
		// The element address is begin plus index times 84, so index 2 from begin 1000 yields
		// 1168.
		return (int)(c * 84U) + *(int*)((nint)b + 12);
	}

	internal static unsafe boost.asio.ip.ahc* omo(boost.asio.ip.ahc* a)
	{
		// onp does the work, and the same pointer is returned so calls can be chained, as with
		// operator++.
		onp(a);
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ahc_NotEquals(boost.asio.ip.ahc* a, boost.asio.ip.ahc* b)
	{
		// Negation of ahc_Equals: true when the iterators differ.
		return !ahc_Equals(a, b);
	}

	/// <summary>
	/// Returns the handler unchanged; the int argument is never read.
	/// </summary>
	internal static unsafe boost.asio.zh.io_handler* omr(boost.asio.zh.io_handler* v, int unused)
	{
		return v;
	}

	internal static unsafe boost.detail.acg* acg_Construct(boost.detail.acg* a, boost.asio.zh.io_handler* v)
	{
		*(int*)a = v;
		return a;
	}

	internal static unsafe boost.asio.zh.io_handler* acg_GetValue(boost.detail.acg* a)
	{
		return *(int*)a;
	}

	internal static unsafe boost.asio.zh.timer_handler* omu(boost.asio.zh.timer_handler* v, int unused)
	{
		return v;
	}

	internal static unsafe boost.detail.ahh* ahh_Construct(boost.detail.ahh* a, boost.asio.zh.timer_handler* v)
	{
		*(int*)a = v;
		return a;
	}

	internal static unsafe boost.asio.zh.timer_handler* ahh_GetValue(boost.detail.ahh* a)
	{
		return *(int*)a;
	}

	internal static unsafe void aab_Destruct(boost.asio.detail.aab* a)
	{
		// The critical section starts 16 bytes into the aab object.
		// win_iocp_socket_service_base_Destruct deletes one at the same offset.
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 16));
	}

	internal static unsafe void win_iocp_socket_service_base_Destruct(boost.asio.detail.win_iocp_socket_service_base* a)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)((nint)a + 16));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ahc_Equals(boost.asio.ip.ahc* a, boost.asio.ip.ahc* other)
	{
		// An ahc compares by its container word at offset 0 and its index at offset 8.
		uint b = (uint)(*(int*)a);
		// Two iterators with no container both count as equal, whatever their index words hold.
		if (b == 0 && *(int*)other == 0)
		{
			return true;
		}
		if ((int)b != *(int*)other)
		{
			return false;
		}
		// When both share the same container, they are equal only if their indexes match.
		return *(int*)((nint)a + 8) == *(int*)((nint)other + 8);
	}

	internal static unsafe boost.asio.ip.ahf* onr(boost.asio.ip.ahc* a)
	{
		// Same lookup and bounds check as ahc_Dereference: begin plus index times 84, with the
		// index required to be below the element count.
		std.ahl* b = *(int*)a;
		uint c = (uint)(*(int*)((nint)a + 8));
		if (c >= (uint)((*(int*)((nint)b + 16) - *(int*)((nint)b + 12)) / 84))
		{
			_invalid_parameter_noinfo();
		}
		return (int)(c * 84U) + *(int*)((nint)b + 12);
	}

	internal static unsafe boost.ahd* ahd_Construct(boost.ahd* a)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		return a;
	}

	internal static unsafe std.ahl* ony(boost.ahd* a)
	{
		return *(int*)a;
	}

	internal static unsafe std.ahl* onz(boost.ahd* a)
	{
		return *(int*)a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ahd_IsNull(boost.ahd* a)
	{
		// Only the ahl pointer word is tested; the counted-base word at offset 4 is not looked at.
		return *(int*)a == 0;
	}

	internal static unsafe uint ahl_Size(std.ahl* a)
	{
		// Byte distance from begin to end, divided by the 84-byte element stride. An empty or
		// never-allocated vector, where begin and end are both zero, gives 0.
		return (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / 84);
	}

	internal static unsafe boost.asio.ip.ahf* ahl_GetAt(std.ahl* a, uint _Pos)
	{
		// Same bounds rule as ahc_Dereference: _Pos must be below (end - begin) / 84.
		if (_Pos >= (uint)((*(int*)((nint)a + 16) - *(int*)((nint)a + 12)) / 84))
		{
			_invalid_parameter_noinfo();
		}
		// Returns begin plus _Pos times 84, the same arithmetic that ahc_Dereference and onr use.
		return (int)(_Pos * 84U) + *(int*)((nint)a + 12);
	}

	internal static unsafe addrinfo* agv_GetAddrInfo(boost.asio.ip.agv* a)
	{
		// The agv object's storage is read as an addrinfo starting at its first byte.
		return (addrinfo*)a;
	}

	internal static unsafe void ahd_Swap(boost.ahd* a, boost.ahd* other)
	{
		// The ahl pointer words are exchanged only for distinct objects.
		if ((nint)a != (nint)other)
		{
			std.ahl* b = *(int*)a;
			*(int*)a = *(int*)other;
			*(int*)other = b;
		}
		// The counted-base words at offset 4 are always exchanged. When a and other are the same
		// object, this writes each word back to itself.
		boost.detail.sp_counted_base* a2 = *(int*)((nint)other + 4);
		*(int*)((nint)other + 4) = *(int*)((nint)a + 4);
		*(int*)((nint)a + 4) = a2;
	}

	internal static unsafe sockaddr* agq_GetSockaddr(boost.asio.ip.agq* a)
	{
		// The agq object's storage is read as a sockaddr from its first byte; agq_GetSize gives
		// the length to pair with it.
		return (sockaddr*)a;
	}

	internal static unsafe void ahp_Destruct(std.ahp* a)
	{
		// Frees the block that ahp_Construct allocated and stored in the first word.
		delete(*(int*)a);
	}

	internal static unsafe uint ahl_Capacity(std.ahl* a)
	{
		uint num = (uint)(*(int*)((nint)a + 12));
		int num2;
		// A vector that was never allocated has a begin of zero and reports capacity 0, without
		// reading capacity-end.
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			// Capacity is (capacity-end - begin) / 84. For example, begin 2000 and capacity-end
			// 2252 give 3.
			num2 = (*(int*)((nint)a + 20) - (int)num) / 84;
		}
		return (uint)num2;
	}

	internal static unsafe std.ahq* ahl_End(std.ahl* a, std.ahq* b)
	{
		// The end iterator is built from the end pointer at offset 16 and the container's first
		// word.
		boost.asio.ip.ahf* p = *(int*)((nint)a + 16);
		*(int*)b = 0;
		// Same ordering check as ahl_Begin, made before the end iterator is built.
		if ((uint)(*(int*)((nint)a + 12)) > (nuint)(nint)p)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)b = *(int*)a;
		*(int*)((nint)b + 4) = p;
		return b;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ahl_Buy(std.ahl* a, uint _Capacity)
	{
		*(int*)((nint)a + 12) = 0;
		*(int*)((nint)a + 16) = 0;
		*(int*)((nint)a + 20) = 0;
		if (_Capacity == 0)
		{
			return false;
		}
		// Requests above the limit that ahl_MaxSize and ahm_MaxSize return go to opa before any
		// allocation.
		if (51130563 < _Capacity)
		{
			opa();
		}
		// Storage comes from opc through the allocator at offset 8. Begin and end both start at
		// the new block, so the vector is empty.
		boost.asio.ip.ahf* ptr = opc((std.ahm*)((nint)a + 8), _Capacity);
		*(int*)((nint)a + 12) = ptr;
		*(int*)((nint)a + 16) = ptr;
		*(int*)((nint)a + 20) = (int)((int)_Capacity * 84 + (nint)ptr);
		return true;
	}

	internal static unsafe std.ahp* ahp_Construct(std.ahp* a, std.ahm* _Al)
	{
		// A 4-byte cell is allocated to hold a pointer back to a, and the cell is stored as a's
		// first word.
		void* ptr = @new(4U);
		std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
		bool flag = false;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = a;
				ptr2 = (std._Aux_cont*)ptr;
				flag = true;
			}
			else
			{
				ptr2 = 0;
				flag = true;
			}
		}
		finally
		{
			// The finally clause frees the cell only if the try body did not complete. A null
			// allocation sets the flag and stores a null cell.
			if (!flag)
			{
				delete((void*)ptr2, ptr);
			}
		}
		*(int*)a = ptr2;
		return a;
	}

	internal static unsafe void ahr_Destruct(std.ahr* a)
	{
		delete(*(int*)a);
	}

	internal static unsafe std.ahm* ahm_Construct(std.ahm* a)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.ahm* ahm_Construct(std.ahm* a, std.ahm* b)
	{
		return a;
	}

	internal static unsafe std.ahq* ahl_Begin(std.ahl* a, std.ahq* b)
	{
		// The begin iterator takes the begin pointer at offset 12 and the container's first word.
		// Its owner word is zeroed before the ordering check.
		boost.asio.ip.ahf* p = *(int*)((nint)a + 12);
		*(int*)b = 0;
		// Begin must not lie past end. If it does, _invalid_parameter_noinfo is called before the
		// iterator is filled in.
		if ((nuint)(nint)p > (uint)(*(int*)((nint)a + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)b = *(int*)a;
		*(int*)((nint)b + 4) = p;
		return b;
	}

	internal static unsafe uint ahl_MaxSize(std.ahl* a)
	{
		// The fixed element-count limit, also returned by ahm_MaxSize and enforced in ahl_Buy.
		return 51130563U;
	}

	internal static unsafe std.ahr* ahr_Construct(std.ahr* a, std.ahm* _Al)
	{
		// Same cell scheme as ahp_Construct: a 4-byte cell holding a back pointer to a is stored
		// as a's first word, and ahr_Destruct frees it.
		void* ptr = @new(4U);
		std._Aux_cont* ptr2 = (std._Aux_cont*)ptr;
		bool flag = false;
		try
		{
			if (ptr != null)
			{
				*(int*)ptr = a;
				ptr2 = (std._Aux_cont*)ptr;
				flag = true;
			}
			else
			{
				ptr2 = 0;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete((void*)ptr2, ptr);
			}
		}
		*(int*)a = ptr2;
		return a;
	}

	internal static unsafe std.ahq* ahq_Construct(std.ahq* a, boost.asio.ip.ahf* _Ptr, std._Container_base_aux* _Pvector)
	{
		*(int*)a = 0;
		// The pointer must lie in the closed range from begin to end, so an end iterator is
		// accepted. A null container always fails.
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || (nuint)(nint)_Ptr > (uint)(*(int*)((nint)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = *(int*)_Pvector;
		*(int*)((nint)a + 4) = _Ptr;
		return a;
	}

	internal static unsafe int agn_Difference(std.agn* a, std.agn* _Right)
	{
		uint num = (uint)(*(int*)a);
		int num2;
		if (num == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		// Both iterators must share the same nonzero owner word. Otherwise
		// _invalid_parameter_noinfo is called.
		if (!(num2 != 0 && (int)num == *(int*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		// The element difference is the byte difference divided by 84. For example, 1252 - 1000 =
		// 252 gives 3.
		return (*(int*)((nint)a + 4) - *(int*)((nint)_Right + 4)) / 84;
	}

	internal static unsafe void ahl_DestroyRange(std.ahl* a, boost.asio.ip.ahf* _First, boost.asio.ip.ahf* _Last)
	{
		// Element destruction goes to oqi along with the allocator at offset 8, covering from
		// _First up to _Last.
		oqi(_First, _Last, (std.ahm*)((nint)a + 8));
	}

	internal static unsafe void ahm_Deallocate(std.ahm* a, boost.asio.ip.ahf* _Ptr, uint unused)
	{
		// The element count argument is ignored; the whole block is released with delete.
		delete((void*)_Ptr);
	}

	internal static unsafe uint ahm_MaxSize(std.ahm* a)
	{
		return 51130563U;
	}

	internal static unsafe std.ahq* ahq_Advance(std.ahq* a, int _Off)
	{
		// opn moves the iterator by _Off elements in place, and the same iterator is returned.
		opn((std.agn*)a, _Off);
		return a;
	}

	internal static unsafe std.agn* agn_Construct(std.agn* a, boost.asio.ip.ahf* _Ptr, std._Container_base_aux* _Pvector)
	{
		*(int*)a = 0;
		// Same range rule as ahq_Construct: _Pvector must be non-null and _Ptr must lie between
		// begin and end inclusive.
		if ((_Pvector == null) || ((uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr) || ((nuint)(nint)_Ptr > (uint)(*(int*)((nint)_Pvector + 16))))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)a = *(int*)_Pvector;
		*(int*)((nint)a + 4) = _Ptr;
		return a;
	}

	internal static unsafe std.ahs* ahs_Construct(std.ahs* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe std.aht* aht_Construct(std.aht* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe boost.detail.sp_any_pointer* sp_any_pointer_Construct(boost.detail.sp_any_pointer* a, boost.xo* b)
	{
		return a;
	}

	internal static unsafe boost.detail.sp_any_pointer* sp_any_pointer_Construct(boost.detail.sp_any_pointer* a, void* b)
	{
		return a;
	}

	internal static void opt()
	{
	}

	internal static unsafe void opw(boost.asio.detail.win_iocp_io_service* a, boost.asio.detail.xu* queue)
	{
		// The xu queue is passed on to nla as a timer_queue_base.
		nla(a, (boost.asio.detail.timer_queue_base*)queue);
	}

	internal static unsafe boost.asio.ip.agy* UseService(boost.asio.io_service* ios)
	{
		// The word at offset 4 of the io_service is handed to oqz, which returns the agy service.
		return oqz(*(int*)((nint)ios + 4));
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ahd_NotEquals(boost.ahd* a, boost.ahd* b)
	{
		// Only the ahl pointer words are compared; the counted-base words play no part.
		return *(int*)a != *(int*)b;
	}

	internal static unsafe void Swap(std.ahl** _Left, std.ahl** _Right)
	{
		if ((nint)_Left != (nint)_Right)
		{
			std.ahl* ptr = *(int*)_Left;
			*(int*)_Left = *(int*)_Right;
			*(int*)_Right = ptr;
		}
	}

	internal static unsafe std.hp* hp_Construct(std.hp* a, std.ahm* b)
	{
		return a;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool zy_IsOpen(boost.asio.zy* a)
	{
		// An open zy object is one whose word at offset 4 is not -1.
		return *(int*)((nint)a + 4) != -1;
	}

	internal static unsafe void oqn(boost.asio.detail.aha* a)
	{
		// The aha object itself is passed as the handler, together with the error code stored 4
		// bytes in.
		oce((boost.asio.zh.timer_handler*)a, (boost.system.error_code*)((nint)a + 4));
	}

	internal static unsafe std.ahl* oqo(boost.ahd* a)
	{
		return *(int*)a;
	}

	internal static unsafe boost.asio.aaa* zz_GetService(boost.asio.zz* a)
	{
		// A zz stores its aaa service pointer in the first word and its implementation data from
		// offset 4, which zz_GetImplementation returns.
		return *(int*)a;
	}

	internal static unsafe boost.asio.detail.aab.implementation_type* zz_GetImplementation(boost.asio.zz* a)
	{
		return (boost.asio.detail.aab.implementation_type*)((nint)a + 4);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool aaa_IsOpen(boost.asio.aaa* a, boost.asio.detail.aab.implementation_type* impl)
	{
		// The implementation counts as open unless its first word holds -1, the same sentinel that
		// zy_IsOpen checks at its own offset.
		return *(int*)impl != -1;
	}

	internal static unsafe void oqy()
	{
		// Registers orj to run at process exit. orj has an empty body.
		_atexit_m((delegate*<void>)(&orj));
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag GetPtrCategory(boost.asio.ip.ahf** a, boost.asio.ip.ahf** b)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe boost.asio.ip.ahf* GetCheckedBase(boost.asio.ip.ahf** _It)
	{
		return *(int*)_It;
	}

	internal static unsafe std.random_access_iterator_tag* GetIteratorCategory(std.random_access_iterator_tag* a, boost.asio.ip.ahf** b, boost.asio.ip.ahf** c)
	{
		return a;
	}

	internal static unsafe std._Undefined_move_tag GetMoveCategory(boost.asio.ip.ahf** a)
	{
		return default(std._Undefined_move_tag);
	}

	internal static void orj()
	{
	}

	internal static unsafe boost.asio.detail.ahw* ork(boost.asio.detail.ahw* a)
	{
		return a;
	}

	internal static unsafe void orl(boost.asio.detail.ahw* a)
	{
	}

	internal static unsafe void ahm_ConstructElement(std.ahm* a, boost.asio.ip.ahf* _Ptr, boost.asio.ip.ahf* _Val)
	{
		osa(_Ptr, _Val);
	}

	internal static unsafe void orq(boost.asio.ahx* a)
	{
	}

	internal static unsafe boost.asio.ahx* ors(boost.asio.ahx* a, boost.asio.detail.ahv* b)
	{
		return a;
	}

	internal static unsafe boost.asio.io_service.service* CreateService(boost.asio.io_service* owner)
	{
		// A 64-byte block is allocated and built in place by ose. A null allocation yields a null
		// service.
		boost.asio.ip.agy* ptr = (boost.asio.ip.agy*)@new(64U);
		boost.asio.ip.agy* ptr2 = ptr;
		bool flag = false;
		try
		{
			if (ptr != null)
			{
				ptr2 = ose(ptr, owner);
				flag = true;
			}
			else
			{
				ptr2 = 0;
				flag = true;
			}
		}
		finally
		{
			// The raw block is freed only if ose did not complete normally.
			if (!flag)
			{
				delete((void*)ptr);
			}
		}
		return (boost.asio.io_service.service*)ptr2;
	}

	internal static unsafe boost.asio.ip.ahf* GetCheckedBase(boost.asio.ip.ahf** _It, std._Unchanged_checked_iterator_base_type_tag tag)
	{
		return *(int*)_It;
	}

	internal static unsafe sockaddr* qny(boost.asio.ip.agq* a)
	{
		return (sockaddr*)a;
	}

	internal static unsafe uint agq_GetSize(boost.asio.ip.agq* a)
	{
		int num;
		// The length is 16 when the first 16-bit field equals 2, and 28 for any other value.
		if (*(ushort*)a != 2)
		{
			num = 28;
		}
		else
		{
			num = 16;
		}
		return (uint)num;
	}

	internal static unsafe void osg(boost.asio.detail.ahz.ptr* a)
	{
		// The word at offset 8 is cleared before the memory is returned.
		if (*(int*)((nint)a + 8) != 0)
		{
			*(int*)((nint)a + 8) = 0;
		}
		uint num = (uint)(*(int*)((nint)a + 4));
		// If memory is held at offset 4, it goes back through qho as 44 bytes with the handler
		// stored at offset 0. The word is then zeroed, so a second call does nothing.
		if (num != 0)
		{
			qho(num, 44U, *(int*)a);
			*(int*)((nint)a + 4) = 0;
		}
	}

	internal static unsafe void osi(boost.asio.detail.aia.ptr* a)
	{
		if (*(int*)((nint)a + 8) != 0)
		{
			*(int*)((nint)a + 8) = 0;
		}
		uint num = (uint)(*(int*)((nint)a + 4));
		if (num != 0)
		{
			// Same release pattern as osg, but with a 60-byte size for the aia operation.
			qho(num, 60U, *(int*)a);
			*(int*)((nint)a + 4) = 0;
		}
	}

	internal static unsafe void ahk_Destruct(boost.asio.detail.ahk* a)
	{
		nrf((boost.asio.detail.resolver_service_base*)a);
	}

	internal static unsafe void osm(boost.asio.detail.win_iocp_socket_connect_op_base* a)
	{
	}

	internal static unsafe boost.asio.detail.ahk* ahk_Construct(boost.asio.detail.ahk* a, boost.asio.io_service* io_service)
	{
		nre((boost.asio.detail.resolver_service_base*)a, io_service);
		return a;
	}

	internal static unsafe void osr(boost.asio.detail.ahz.ptr* a)
	{
		if (*(int*)((nint)a + 8) != 0)
		{
			*(int*)((nint)a + 8) = 0;
		}
		uint num = (uint)(*(int*)((nint)a + 4));
		if (num != 0)
		{
			// Repeats osg exactly: clears offset 8, then releases 44 bytes through qho only while
			// offset 4 is nonzero.
			qho(num, 44U, *(int*)a);
			*(int*)((nint)a + 4) = 0;
		}
	}

	internal static unsafe void ost(boost.asio.detail.aia.ptr* a)
	{
		if (*(int*)((nint)a + 8) != 0)
		{
			*(int*)((nint)a + 8) = 0;
		}
		uint num = (uint)(*(int*)((nint)a + 4));
		if (num != 0)
		{
			// Repeats osi exactly, including the 60-byte release size.
			qho(num, 60U, *(int*)a);
			*(int*)((nint)a + 4) = 0;
		}
	}

	internal static unsafe void* ahz_DeletingDestructor(boost.asio.detail.ahz* a, uint b)
	{
		// Bit 0 of b decides whether the object's memory is freed. The pointer is returned either
		// way.
		if ((b & 1) != 0)
		{
			delete((void*)a);
		}
		return (void*)a;
	}

	internal static unsafe void* aia_DeletingDestructor(boost.asio.detail.aia* a, uint b)
	{
		if ((b & 1) != 0)
		{
			delete((void*)a);
		}
		return (void*)a;
	}

	internal static unsafe void osx(boost.asio.detail.ahz* a)
	{
	}

	internal static unsafe void osy(boost.asio.detail.aia* a)
	{
	}

	internal static unsafe boost.asio.detail.ahv* osz(boost.asio.detail.ahv* v)
	{
		return v;
	}

	internal static unsafe void* AllocateHandlerMemory(uint s, boost.asio.detail.ahv* h)
	{
		// The ahv handler is recast as an io_handler so that qhn chooses the memory.
		return qhn(s, (boost.asio.zh.io_handler*)h);
	}

	internal static unsafe boost.detail.sp_any_pointer* sp_any_pointer_Construct(boost.detail.sp_any_pointer* a, boost.ahd* b)
	{
		return a;
	}

	internal static unsafe boost.detail.sp_any_pointer* sp_any_pointer_Construct(boost.detail.sp_any_pointer* a, std.ahl* b)
	{
		return a;
	}

	internal static unsafe void InvokeHandler(boost.asio.detail.ahv* function, boost.asio.detail.ahv* context)
	{
		// The function and its context are passed to qir, with the context recast as an
		// io_handler.
		qir(function, (boost.asio.zh.io_handler*)context);
	}

	internal static unsafe void DeallocateHandlerMemory(void* p, uint s, boost.asio.detail.ahv* h)
	{
		qho(p, s, (boost.asio.zh.io_handler*)h);
	}

	internal static unsafe void InvokeHandler(boost.asio.detail.ahv* function, boost.asio.zh.io_handler* context)
	{
		qir(function, context);
	}

	internal static unsafe boost.asio.detail.ahv* otj(boost.asio.detail.ahv* v, int unused)
	{
		return v;
	}

	internal static unsafe boost.detail.aid* aid_Construct(boost.detail.aid* a, boost.asio.detail.ahv* v)
	{
		*(int*)a = v;
		return a;
	}

	internal static unsafe boost.asio.detail.ahv* aid_GetValue(boost.detail.aid* a)
	{
		return *(int*)a;
	}

	internal static unsafe void aie_Dispose(boost.detail.aie* a)
	{
		// The owned ahl pointer is stored at offset 12. It is destroyed by oty and then freed, and
		// a null pointer skips both steps.
		std.ahl* ptr = *(int*)((nint)a + 12);
		if (ptr != null)
		{
			oty(ptr);
			delete((void*)ptr);
		}
	}

	internal static unsafe void* aie_GetDeleter(boost.detail.aie* a, type_info* b)
	{
		// Always returns null, whatever type is asked for.
		return null;
	}

	internal static unsafe void* otp(boost.detail.aie* a)
	{
		return null;
	}

	internal static unsafe void* AsioHandlerAllocate(uint size, boost.asio.detail.ahv* this_handler)
	{
		return qhn(size, (boost.asio.zh.io_handler*)this_handler);
	}

	internal static unsafe void CheckedDelete(std.ahl* x)
	{
		// Null is ignored. Otherwise the vector is destroyed by oty and its memory freed, matching
		// aie_Dispose.
		if (x != null)
		{
			oty(x);
			delete((void*)x);
		}
	}

	internal static unsafe void AsioHandlerInvoke(boost.asio.detail.ahv* function, boost.asio.detail.ahv* this_handler)
	{
		qir(function, (boost.asio.zh.io_handler*)this_handler);
	}

	internal static unsafe void AsioHandlerDeallocate(void* pointer, uint size, boost.asio.detail.ahv* this_handler)
	{
		qho(pointer, size, (boost.asio.zh.io_handler*)this_handler);
	}

	internal static unsafe void* ahl_DeletingDestructor(std.ahl* a, uint b)
	{
		// oty runs every time; the memory is freed only when bit 0 of b is set.
		oty(a);
		if ((b & 1) != 0)
		{
			delete((void*)a);
		}
		return (void*)a;
	}

	internal static unsafe void ahl_Tidy(std.ahl* a)
	{
		// A zero begin means nothing was allocated, so nothing is destroyed or freed.
		uint num = (uint)(*(int*)((nint)a + 12));
		if (num != 0)
		{
			// The elements from begin to end are destroyed through the allocator at offset 8
			// before the block is released.
			oqi(num, *(int*)((nint)a + 16), (std.ahm*)((nint)a + 8));
			delete(*(int*)((nint)a + 12));
		}
		*(int*)((nint)a + 12) = 0;
		*(int*)((nint)a + 16) = 0;
		*(int*)((nint)a + 20) = 0;
	}

	internal static unsafe tm* GmTime(long* _Time)
	{
		return _gmtime64(_Time);
	}

	internal static unsafe void CServerDlg_DoDataExchange(CServerDlg* a, CDataExchange* pDX)
	{
		// Each member offset is bound to the dialog item with that ID. CServerDlg_OnInitDialog and oul rely on the
		// same offsets, 932 and 1016.
		DDX_Control(pDX, 1061, (CWnd*)((nint)a + 932));
		// The control at 1016 is the one CServerDlg_OnInitDialog later repositions to 10, 25, 280,
		// 105.
		DDX_Control(pDX, 1028, (CWnd*)((nint)a + 1016));
		DDX_Control(pDX, 1, (CWnd*)((nint)a + 436));
		DDX_Control(pDX, 2, (CWnd*)((nint)a + 684));
		DDX_Control(pDX, 1053, (CWnd*)((nint)a + 188));
	}

	internal static unsafe AFX_MSGMAP* CServerDlg_GetMessageMap(CServerDlg* a)
	{
		return oug();
	}

	internal static unsafe int CServerDlg_OnInitDialog(CServerDlg* a)
	{
		// The base dialog initialization runs before any member is written or any control is
		// moved.
		ppd((CDialog*)a);
		*(int*)((nint)a + 172) = 20;
		*(int*)((nint)a + 180) = 280;
		*(int*)((nint)a + 176) = 45;
		*(int*)((nint)a + 184) = 110;
		// ljp places the control at 1016 with the values 10, 25, 280, 105 and flag 1. The control
		// at 932 is placed the same way with 10, 120, 280, 32.
		ljp((CWnd*)((nint)a + 1016), 10, 25, 280, 105, 1);
		// ppl is called on the member at offset 168 with the value 5004.
		ppl((ATL.bg*)((nint)a + 168), 5004U);
		CServerDlg* a2 = (CServerDlg*)((nint)a + 932);
		ljp((CWnd*)a2, 10, 120, 280, 32, 1);
		// pvt receives the control at 932 and what ppc returns for the object at offset 164.
		pvt((CWnd*)a2, ppc((ATL.df*)((nint)a + 164)));
		lsx((CLCBmpButton*)((nint)a + 436));
		lsx((CLCBmpButton*)((nint)a + 684));
		lsx((CLCBmpButton*)((nint)a + 188));
		// Returning 1 ends initialization with a nonzero result.
		return 1;
	}

	internal static unsafe void ouk(CServerDlg* a)
	{
		qiz((CDialog*)a);
	}

	internal static unsafe void oul(CServerDlg* a)
	{
		// pvm is given the control at 932 and the object at 164, and only then does pqd run on the
		// dialog.
		pvm((CWnd*)((nint)a + 932), (ATL.bg*)((nint)a + 164));
		pqd((CDialog*)a);
	}

	internal static unsafe void oum(CServerDlg* a)
	{
		qiz((CDialog*)a);
	}

	internal static unsafe AFX_MSGMAP* CStaticTrans_GetMessageMap(CStaticTrans* a)
	{
		return our();
	}

	internal static unsafe void CWnd_InvalidateRect(CWnd* a, tagRECT* lpRect, int bErase)
	{
		// The native window handle is stored at offset 32 of the CWnd.
		InvalidateRect(*(int*)((nint)a + 32), lpRect, bErase);
	}

	internal static unsafe void CRect_DeflateRect(CRect* a, int x, int y)
	{
		// Negated offsets shrink the rectangle. For example, x 10 and y 5 move each side inward,
		// making it 20 narrower and 10 shorter.
		InflateRect((tagRECT*)a, -x, -y);
	}

	internal static unsafe int CComCriticalSection_Term(ATL.CComCriticalSection* a)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)a);
		// Always reports 0, whether or not a critical section was active.
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CComBSTR* CComBSTR_CopyConstruct(ATL.CComBSTR* a, ATL.CComBSTR* src)
	{
		char* ptr;
		uint num = (uint)(*(int*)src);
		// A null source string gives a null copy.
		if (num == 0)
		{
			ptr = null;
		}
		else if (num != 0)
		{
			// The copy uses the source's byte length, so the whole buffer is duplicated and not
			// just the text up to the first null.
			ptr = SysAllocStringByteLen(*(int*)src, SysStringByteLen(num));
		}
		else
		{
			ptr = SysAllocStringByteLen(null, 0);
		}
		*(int*)a = (int)ptr;
		// When the source was non-null but the copy came back null, kyq is called with a fixed
		// error code.
		if (*(int*)src != 0 && ptr == null)
		{
			kyq(-2147024882);
		}
		return a;
	}

	internal static unsafe char* CComBSTR_Copy(ATL.CComBSTR* a)
	{
		uint num = (uint)(*(int*)a);
		if (num == 0)
		{
			return null;
		}
		if (num != 0)
		{
			return SysAllocStringByteLen(*(int*)a, SysStringByteLen(num));
		}
		return SysAllocStringByteLen(null, 0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CComVariant* CComVariant_CopyConstruct(ATL.CComVariant* a, ATL.CComVariant* varSrc)
	{
		*(short*)a = 0;
		int num = VariantCopy((tagVARIANT*)a, (tagVARIANT*)varSrc);
		// On failure, the type word is set to 10, the failure code is stored at offset 8, and kyq
		// receives the code.
		if (num < 0)
		{
			*(short*)a = 10;
			*(int*)((nint)a + 8) = num;
			kyq(num);
		}
		return a;
	}

	internal static unsafe int CComVariant_Copy(ATL.CComVariant* a, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)a, pSrc);
	}

	internal static unsafe void CComVariant_InternalCopy(ATL.CComVariant* a, tagVARIANT* pSrc)
	{
		// Unlike the copy constructor, the destination's current contents are passed to
		// VariantCopy as they are.
		int num = VariantCopy((tagVARIANT*)a, pSrc);
		if (num < 0)
		{
			*(short*)a = 10;
			*(int*)((nint)a + 8) = num;
			kyq(num);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CFileTimeSpan* CFileTimeSpan_CopyConstruct(ATL.CFileTimeSpan* a, ATL.CFileTimeSpan* span)
	{
		*(long*)a = *(long*)span;
		return a;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe CArchive* CArchive_CopyConstruct(CArchive* a, CArchive* arSrc)
	{
		ppg((ATL.bg*)((nint)a + 20));
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe CDumpContext* CDumpContext_CopyConstruct(CDumpContext* a, CDumpContext* dcSrc)
	{
		return a;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CHandle* CHandle_CopyConstruct(ATL.CHandle* a, ATL.CHandle* h)
	{
		// Ownership moves: the source's handle word is zeroed and the value moves to the new
		// object.
		void* ptr = (void*)(*(int*)h);
		*(int*)h = 0;
		*(int*)a = (int)ptr;
		return a;
	}

	internal static unsafe void CHandle_Attach(ATL.CHandle* a, void* h)
	{
		*(int*)a = (int)h;
	}

	internal static unsafe void* CHandle_Detach(ATL.CHandle* a)
	{
		// The handle is returned and the stored word cleared, so the object no longer holds it.
		int num = *(int*)a;
		*(int*)a = 0;
		return (void*)num;
	}

	internal static unsafe ATL.CAtlReleaseManagedClassFactories* CAtlReleaseManagedClassFactories_Construct(ATL.CAtlReleaseManagedClassFactories* a)
	{
		return a;
	}

	internal static unsafe void owv()
	{
		_atexit_m((delegate*<void>)(&oww));
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CRegKey* CRegKey_CopyConstruct(ATL.CRegKey* a, ATL.CRegKey* key)
	{
		// The key handle moves to the new object, and both words of the source are zeroed. The new
		// object's second word starts at zero.
		HKEY__* ptr = *(int*)key;
		*(int*)key = 0;
		*(int*)((nint)key + 4) = 0;
		*(int*)a = ptr;
		*(int*)((nint)a + 4) = 0;
		return a;
	}

	internal static unsafe HKEY__* CRegKey_Detach(ATL.CRegKey* a)
	{
		// Both words are cleared, and the previous key handle is returned.
		int num = *(int*)a;
		*(int*)a = 0;
		*(int*)((nint)a + 4) = 0;
		return num;
	}

	internal static unsafe void CRegKey_Attach(ATL.CRegKey* a, HKEY__* hKey)
	{
		*(int*)a = hKey;
		*(int*)((nint)a + 4) = 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe _variant_t* _variant_t_Construct(_variant_t* a, _variant_t* varSrc)
	{
		// VariantInit runs first so that VariantCopy writes into an initialized variant. Failures
		// are passed to _com_issue_error.
		VariantInit((tagVARIANT*)a);
		int num = VariantCopy((tagVARIANT*)a, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			_com_issue_error(num);
		}
		return a;
	}

	internal static unsafe AFX_MSGMAP* CStreamRichEditCtrl_GetMessageMap(CStreamRichEditCtrl* a)
	{
		return oxs();
	}

	internal static unsafe int CRichEditCtrl_StreamIn(CRichEditCtrl* a, int nFormat, _editstream* es)
	{
		// The message is sent with the format as one parameter and the editstream as the other.
		// CRichEditCtrl_StreamOut differs only in its message number.
		return SendMessageA(*(int*)((nint)a + 32), 1097U, (uint)nFormat, es);
	}

	internal static unsafe int CRichEditCtrl_StreamOut(CRichEditCtrl* a, int nFormat, _editstream* es)
	{
		return SendMessageA(*(int*)((nint)a + 32), 1098U, (uint)nFormat, es);
	}

	internal static unsafe void CTimingDlg_DoDataExchange(CTimingDlg* a, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1061, (CWnd*)((nint)a + 516));
		DDX_Control(pDX, 1062, (CWnd*)((nint)a + 432));
		DDX_Control(pDX, 1064, (CWnd*)((nint)a + 164));
	}

	internal static unsafe AFX_MSGMAP* CTimingDlg_GetMessageMap(CTimingDlg* a)
	{
		return oyf();
	}

	internal static unsafe void oyj(CTimingDlg* a, uint nSBCode, uint nPos, CScrollBar* pScrollBar)
	{
		// The current position is read from offset 416 and kept in num2, so a change can be
		// detected after clamping.
		int num = *(int*)((nint)a + 416);
		int num2 = num;
		switch (nSBCode)
		{
		// Codes 0 and 1 step by one, codes 2 and 3 by five, and codes 4 and 5 take nPos. Any other
		// code leaves the position unchanged.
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
		// The new position is clamped to the range from 0 to the maximum at offset 424. For
		// example, 3 stepped down by five becomes 0, and 8 stepped up by five with a maximum of 10
		// becomes 10.
		if (num < 0)
		{
			*(int*)((nint)a + 416) = 0;
		}
		else
		{
			int num3 = *(int*)((nint)a + 424);
			if (num > num3)
			{
				*(int*)((nint)a + 416) = num3;
			}
			else
			{
				*(int*)((nint)a + 416) = num;
			}
		}
		int num4 = *(int*)((nint)a + 416);
		// The scroll bar at handle offset 464 is updated and oyr is notified only when the clamped
		// position differs from the starting one.
		if (num2 != num4)
		{
			SetScrollPos(*(int*)((nint)a + 464), 2, num4, 1);
			oyr(a, *(int*)((nint)a + 416));
		}
		// The base scroll handling in qdh runs on every call, whether or not the position changed.
		qdh((CWnd*)a, nSBCode, nPos, pScrollBar);
	}

	internal static unsafe void oyl(CTimingDlg* a)
	{
	}

	internal static unsafe void oym(CTimingDlg* a)
	{
	}

	internal static unsafe void oyn(CTimingDlg* a)
	{
		// pqd is called on the dialog with no other work, unlike oul, which first hands data to
		// pvm.
		pqd((CDialog*)a);
	}
}
