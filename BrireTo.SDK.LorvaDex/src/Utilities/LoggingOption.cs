/*
 * Pairs a log type selection, held by the base class, with a separately settable log level
 * selection.
 */
using BrireTo.SDK.LorvaDex.Core;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace BrireTo.SDK.LorvaDex.Utilities
{
	public class LoggingOption : EnumValueSelection<LogType>
	{
		public LoggingOption(LogType value) : base(value)
		{
		}

		public EnumValueSelection<LogLevel> Level { get; set; }
	}
}
