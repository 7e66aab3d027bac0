using System.Collections;
using System.Collections.Generic;

namespace Cytera.LaunchPadFramework.Utility
{
	public static class CoroutineHelper
	{
		/// <summary>
		/// Runs a coroutine, and each coroutine it yields, to its end at once.
		/// </summary>
		public static void RunCoroutineToCompletion(IEnumerator coroutine)
		{
			Stack<IEnumerator> stack = new Stack<IEnumerator>();
			stack.Push(coroutine);
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
				}
				else if (top.Current is IEnumerator)
				{
					stack.Push((IEnumerator)top.Current);
				}
			}
		}
	}
}
