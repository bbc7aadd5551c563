using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.ObviRa.Packets
{
    /// <summary>
    /// The connection the app talks to the meter over now.
    /// </summary>
    public static class LDService
    {
        private static readonly BehaviorSubject<ILDConnection> s_connection = new BehaviorSubject<ILDConnection>(null);

        /// <summary>
        /// The current connection and each one after it (null while there is none).
        /// </summary>
        public static IObservable<ILDConnection> Connection() => s_connection.AsObservable();

        public static ILDConnection Current => s_connection.Value;

        public static void SetConnection(ILDConnection connection) => s_connection.OnNext(connection);
    }
}
