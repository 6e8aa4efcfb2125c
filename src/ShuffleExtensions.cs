/*
 * Adds a lazy random shuffle over any sequence, built as a hand-written iterator class. Shuffle
 * only stores its arguments. The source is copied to an array at the first MoveNext, so each
 * enumeration re-reads the source and shuffles it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Management;
using System.Data.SQLite;
using System.Threading;
using System.CodeDom.Compiler;
using Microsoft.Win32;

public static class ShuffleExtensions
{
	public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, Random random)
	{
		ShuffleExtensions.ShuffledIterator<T> shuffledIterator = new ShuffleExtensions.ShuffledIterator<T>(-2);
		shuffledIterator.sourceArgument = source;
		shuffledIterator.randomArgument = random;
		return shuffledIterator;
	}

	/// <summary>
	/// State -2 means created but not yet enumerated, and 0 means ready to start. State 1 means an
	/// item was yielded and its slot still has to be refilled, 2 means the last item was yielded,
	/// and -1 means finished.
	/// </summary>
	private sealed class ShuffledIterator<T0> : IEnumerable<T0>, IEnumerator<T0>, IEnumerable, IEnumerator, IDisposable
	{
		public T0 current;

		public int state;

		public int initialThreadId;

		public IEnumerable<T0> source;

		public IEnumerable<T0> sourceArgument;

		public Random random;

		public Random randomArgument;

		public T0[] elements;

		public int index;

		public int swapIndex;

		[DebuggerHidden]
		public ShuffledIterator(int state)
		{
			this.state = state;
			this.initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		[DebuggerHidden]
		IEnumerator<T0> IEnumerable<T0>.GetEnumerator()
		{
			ShuffleExtensions.ShuffledIterator<T0> iterator;
			// Only the first call on the creating thread reuses this object, so separate
			// enumerations keep separate arrays and positions.
			if (Thread.CurrentThread.ManagedThreadId == this.initialThreadId && this.state == -2)
			{
				this.state = 0;
				iterator = this;
			}
			else
			{
				iterator = new ShuffleExtensions.ShuffledIterator<T0>(0);
			}
			iterator.source = this.sourceArgument;
			iterator.random = this.randomArgument;
			return iterator;
		}

		[DebuggerHidden]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<T0>)this).GetEnumerator();
		}

		bool IEnumerator.MoveNext()
		{
			switch (this.state)
			{
			case 0:
				this.state = -1;
				this.elements = Enumerable.ToArray<T0>(this.source);
				this.index = this.elements.Length - 1;
				break;
			case 1:
				this.state = -1;
				// This is the deferred half of a Fisher-Yates step: the last unvisited element
				// moves into the yielded slot and the range shrinks. For a, b, c with a yielded
				// from slot 0, the array becomes c, b, c and index becomes 1.
				this.elements[this.swapIndex] = this.elements[this.index];
				this.index--;
				break;
			case 2:
				this.state = -1;
				return false;
			default:
				return false;
			}
			if (this.index > 0)
			{
				this.swapIndex = this.random.Next(this.index + 1);
				this.current = this.elements[this.swapIndex];
				this.state = 1;
				return true;
			}
			// An empty source leaves index at -1 and ends here without yielding anything.
			if (this.elements.Length == 0)
			{
				return false;
			}
			this.current = this.elements[0];
			this.state = 2;
			return true;
		}

		T0 IEnumerator<T0>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		void IDisposable.Dispose()
		{
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	}
}
