/*
 * Typed wrapper over WeakReference, where Obj casts Target to T and Cast rewraps it as a subtype.
 */
using System;

namespace MMO.Client.Unity.Utils
{
	public class WPtr<T> : WeakReference
	{
		public T Obj
		{
			get
			{
				return (T)Target;
			}
		}

		public WPtr(T obj) : base(obj)
		{
		}

		public WPtr<NT> Cast<NT>() where NT : T
		{
			return new WPtr<NT>((NT)Obj);
		}
	}
}
