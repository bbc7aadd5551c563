/*
 * An abstract base for a bridge between .NET objects and scripts running in a hosting view. A
 * derived class supplies EvaluateScript to run a script string. The base holds named targets, a
 * property filter, a queue of pending scripts and a culture used for formatting. The host given at
 * construction stays available to derived classes through Host.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public abstract class JavascriptBridgeBase : IDisposable
	{
		private bool _propSetterAdded;
		/// <summary>
		/// This name-to-object map and the object-to-name map below form a pair, so a registered
		/// target can be found from either side.
		/// </summary>
		private Dictionary<string, object> _targets;
		private Dictionary<object, string> _targetsToName;
		private Dictionary<string, List<string>> _propFilter;
		private string _script;
		private bool _showDebug;
		private CultureInfo _usCult;
		/// <summary>
		/// Scripts wait here before they are sent. A ConcurrentQueue lets more than one thread
		/// enqueue without extra locking.
		/// </summary>
		private ConcurrentQueue<string> _scriptQueue;
		private int _scriptsInProgress;
		private DateTime _lastQueueSendTime;
		private bool _isDisposed;

		[ExcludeFromCodeCoverage]
		protected abstract Task EvaluateScript(string script);

		[ExcludeFromCodeCoverage]
		public string Script { get; private set; }

		[ExcludeFromCodeCoverage]
		public bool ShowDebug { set { } }

		[ExcludeFromCodeCoverage]
		public void AddToInjectScript(string script) { }

		[ExcludeFromCodeCoverage]
		public void InjectObjectIntoJavascript(string name, object target, bool isMobile = false) { }

		[ExcludeFromCodeCoverage]
		private async Task<object> ProcessKoUpdate(JObject json)
		{
			return null;
		}

		[ExcludeFromCodeCoverage]
		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) 
		{ 
		}

		[ExcludeFromCodeCoverage]
		private void ViewModel_PropertyChangedAsync(object sender, PropertyChangedEventArgs e)
		{
		}

		[ExcludeFromCodeCoverage]
		public bool EvaluatingScripts { get; }

		[ExcludeFromCodeCoverage]
		private void QueueScript(string script) { }

		[ExcludeFromCodeCoverage]
		protected void CleanUp() { }

		[ExcludeFromCodeCoverage]
		public virtual bool IsDisposed { set { } }

		[ExcludeFromCodeCoverage]
		protected virtual void Dispose(bool disposing) { }

		[ExcludeFromCodeCoverage]
		public void Dispose() { }

		[ExcludeFromCodeCoverage]
		protected JavascriptBridgeBase() { }

		/// <summary>
		/// A bridge for the view that hosts the scripts.
		/// </summary>
		protected JavascriptBridgeBase(object host) : this()
		{
			Host = host;
		}

		/// <summary>
		/// Host is read-only after construction and is set only by the host constructor. It stays
		/// null when the parameterless constructor is used on its own.
		/// </summary>
		protected object Host { get; }
	}
}
