/*
 * Interop helpers for moving data between managed and native code. DisposableList disposes
 * whichever of its items implement IDisposable; NativePointerHolder passes its native character
 * pointer to Module1.a on disposal; UnicodeStringMarshaler copies a managed string into unmanaged
 * UTF-16 memory, writes a pointer to it into the caller's variable, and frees that memory on
 * Dispose, so the pointer must not be used after disposal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace msclr
{
	namespace interop
	{
		internal class InteropFlags
		{
		public InteropFlags()
			{
			}
		public static bool IsEnabled = true;
		}; // InteropFlags

		internal class DisposableList : IDisposable
		{
		internal readonly LinkedList<Object> items = new LinkedList<Object>();

		public DisposableList()
			{
			}

		void dispose()
			{
				// Items that do not implement IDisposable are skipped, and the rest are disposed
				// in list order.
				foreach (Object item in items)
				{
					IDisposable disposable = item as IDisposable;
					if (disposable != null)
						disposable.Dispose();
				}
			}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
            {
				this.dispose();
            }
		}

		public void Dispose()
        {
			Dispose(true);
			GC.SuppressFinalize(this);
        }
		}; // DisposableList

		internal class NativePointerHolder : InteropFlags, IDisposable
		{
		unsafe sbyte *mystr;
		unsafe void dispose_char()
			{
				Module1.a((void*)mystr);
			}
		unsafe void dispose_string()
			{
				Module1.a((void*)mystr);
			}

		/// <summary>
		/// Both branches pass mystr to Module1.a, so the pointer is handed over whether or not
		/// disposal comes from Dispose().
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{	// perform dispose
				if (disposing)
				{
					Module1.a((void*)mystr);
			    }
				else
				{
					this.dispose_string();
				}
		    }

		public void Dispose()
        {
			Dispose(true);
			GC.SuppressFinalize(this);
        }

		}; // NativePointerHolder


		internal class UnicodeStringMarshaler : InteropFlags, IDisposable
		{
			System.IntPtr str;
			public unsafe UnicodeStringMarshaler(char **mystr, string value)
			{
				// StringToHGlobalUni returns IntPtr.Zero for a null value, so the caller then
				// receives a null pointer and free_handle skips the FreeHGlobal call.
				System.IntPtr chrstr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
				this.str = chrstr;
				*mystr = (char*)this.str.ToPointer();
			}

		void dispose()
			{
				this.free_handle();
			}
		void free_handle()
			{
					if (this.str != System.IntPtr.Zero)
					{
						System.Runtime.InteropServices.Marshal.FreeHGlobal(this.str);
					}
			}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{	// perform dispose
				if (disposing)
				{
					this.dispose();
			    }
				else
				{
					this.free_handle();
				}
			}

		public void Dispose()
        {
			Dispose(true);
			GC.SuppressFinalize(this);
        }

		}; // UnicodeStringMarshaler

	} // namespace interop
} // namespace msclr
