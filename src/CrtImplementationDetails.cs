/*
 * Defines exception types for a failed module load, one of which keeps a second failure beside the
 * first. Also keeps one shared list of handlers that run newest first when the process exits or
 * the domain unloads.
 */
using System;
using System.Collections.Generic;

namespace CrtImplementationDetails
{
	internal enum Progress
	{
		NoProgress,
	}

	internal class ModuleLoadException : Exception
	{
		internal ModuleLoadException(string message)
			: base(message)
		{
		}

		internal ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			// Holds the exception raised while the load failure was being handled; the load
			// failure itself stays in InnerException.
			NestedException = nestedException;
		}

		internal Exception NestedException { get; }
	}

	internal class ModuleUninitializer
	{
		internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly List<EventHandler> handlers = new List<EventHandler>();

		internal void AddHandler(EventHandler handler)
		{
			lock (handlers)
			{
				// Subscribes to both events only when the list goes from empty to one handler.
				if (handlers.Count == 0)
				{
					AppDomain.CurrentDomain.ProcessExit += SingletonDomainUnload;
					AppDomain.CurrentDomain.DomainUnload += SingletonDomainUnload;
				}
				handlers.Add(handler);
			}
		}

		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			EventHandler[] list;
			lock (handlers)
			{
				// Copying and clearing under the lock lets the handlers run outside it, and leaves
				// nothing for whichever of the two events fires second.
				list = handlers.ToArray();
				handlers.Clear();
			}
			for (int i = list.Length - 1; i >= 0; i--)
			{
				list[i](source, arguments);
			}
		}
	}

	internal class ThisModule
	{
	}
}
