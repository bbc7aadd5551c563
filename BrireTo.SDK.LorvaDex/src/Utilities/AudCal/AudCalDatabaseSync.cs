/*
 * Models a calibration-due report as a tree of plain data objects: the report holds an end date
 * and customers, each customer its locations, and each location a contact, an address and its
 * audiometers. Values go in through write-only property setters that store them in private fields.
 * The only values read back are the report's end date as text and a location's email body, which
 * lists its audiometers' serial numbers. The sync class alongside declares read-only fields for a
 * database IO object, a log, a persistence manager and an environment.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using Newtonsoft.Json.Linq;

#endregion

namespace BrireTo.SDK.LorvaDex.Utilities.AudCal
{
    public class AudCalDataBaseSync
    {
        #region consts

        private readonly string[] _tablesToSync;

        #endregion
        #region fields

        private readonly ILogFile _log;
        private readonly IAudCalDatabaseIo _audCalDatabaseIo;
        private readonly IPersistenceManager _options;
        private readonly ILdEnvironment _ldEnvironment;

        #endregion
        #region constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AudCalDataBaseSync(IAudCalDatabaseIo audCalDatabaseIo, ILogProvider logProvider, IPersistenceManager options, ILdEnvironment ldEnvironment)
        {
        }
        #endregion
    }

    public class CalDueReport
    {
        #region private members

        private DateTime _end;
        private ObservableCollection<Customer> _customers;
        #endregion
        #region properties
        /// <summary>
        /// Write-only; the stored date is read back only through EndString.
        /// </summary>
        public DateTime End { set => _end = value; }

        /// <summary>
        /// Month and day come out without zero padding, so month 3 and day 5 end the text in
        /// "-3-5"; the time of day is dropped.
        /// </summary>
        public string EndString => $"{_end.Year}-{_end.Month}-{_end.Day}";

        public ObservableCollection<Customer> Customers { set => _customers = value; }

        #endregion
    }

    public class Customer
    {
        #region private members

        private string customerName;
        private ObservableCollection<Location> locations;
        #endregion

        #region constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Customer(string name, IDictionary<string, Location> locations)
        {

        }
        #endregion

        public string CustomerName { set => customerName = value; }

        public ObservableCollection<Location> Locations { set => locations = value; }
    }

    public class Location
    {
        #region private members
        private string locationName;
        private ContactInfo contact;
        private string address;
        private ObservableCollection<Audiometer> audiometers;
        #endregion
        #region constructors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Location(string name, string address, ContactInfo contact, IDictionary<string, Audiometer> audiometers = null)
        {

        }
        #endregion
        /// <summary>
        /// Reads each audiometer's internal serialNumber field, because SerialNumber has no getter.
        /// Audiometers must be set first, since a null collection makes Select throw. An empty
        /// collection yields just the header line followed by a line break, for example "New
        /// audiometers:\r\n".
        /// </summary>
        public string EmailBody => $"New audiometers:\r\n{string.Join("\r\n", audiometers.Select(a => a.serialNumber))}";

        public string LocationName { set => locationName = value; }

        public ContactInfo Contact { set => contact = value; }

        public string Address { set => address = value; }

        public ObservableCollection<Audiometer> Audiometers { set => audiometers = value; }
    }

    public class Audiometer
    {
        #region private members

        private string model;

        /// <summary>
        /// Internal rather than private so Location.EmailBody can read it; the SerialNumber setter
        /// writes it.
        /// </summary>
        internal string serialNumber;

        private DateTime calDueDate;

        #endregion


        #region constructors

        /// <summary>
        /// Constructs new Audiometer
        /// </summary>
        /// <param name="model">Audiometer model</param>
        /// <param name="serialNumber">Audiometer serial number</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Audiometer(string model, string serialNumber, int calDueDate)
        {
        }
        #endregion

        #region properties


        public string Model
        {
            set => model = value;
        }

        /// <summary>
        /// The value stored here is what Location.EmailBody lists for this audiometer.
        /// </summary>
        public string SerialNumber
        {
            set => serialNumber = value;
        }

        public DateTime CalDueDate
        {
            set => calDueDate = value;
        }

        #endregion

    }

    /// <summary>
    /// Helper class used to hold contact information.
    /// </summary>
    public class ContactInfo
    {
        #region private members

        private string fullName;

        private string phone;

        private string email;

        #endregion

        #region constructors

        /// <summary>
        /// Constructs new ContactInfo.
        /// </summary>
        /// <param name="name">Full name</param>
        /// <param name="phone">Primary phone number</param>
        /// <param name="email">eMail address</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContactInfo(string name, string phone, string email)
        {
        }
        #endregion

        #region properties
        public string FullName
        {
            set => fullName = value;
        }

        public string Phone
        {
            set => phone = value;
        }

        public string Email
        {
            set => email = value;
        }

        #endregion
    }
}
