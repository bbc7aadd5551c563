using System;
using System.Threading.Tasks;
using BrireTo.SDK.BraviRa.Interface;
using Newtonsoft.Json.Linq;

namespace BrireTo.SDK.BraviRa.Utilities.Requests
{
    /// <summary>
    /// A local date and time as a meter keeps it: one byte each, the year counted from 2000.
    /// </summary>
    public class Local_Define_Time_and_Date
    {
        public byte Year { get; set; }
        public byte Month { get; set; }
        public byte Day { get; set; }
        public byte Hour { get; set; }
        public byte Minute { get; set; }
        public byte Second { get; set; }

        public static Local_Define_Time_and_Date GetNowAsLocal_Define_Time_and_Date()
        {
            DateTime now = DateTime.Now;
            return new Local_Define_Time_and_Date
            {
                Year = (byte)(now.Year - 2000),
                Month = (byte)now.Month,
                Day = (byte)now.Day,
                Hour = (byte)now.Hour,
                Minute = (byte)now.Minute,
                Second = (byte)now.Second
            };
        }

        /// <summary>
        /// Sets the meter's clock to this time. <paramref name="callback"/>, when given, is called
        /// with the answer and <paramref name="callback_state"/>.
        /// </summary>
        public async Task<DaemonResponse> WriteToDevice(IDaemonConnection connection, Action<DaemonResponse, object> callback = null, object callback_state = null)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }
            var request = new JsonRequest
            {
                Command = (int)CommandEnum.SEND_LOCAL_DEFINE_TIME_AND_DATE,
                Request = new JObject
                {
                    { "year", Year },
                    { "month", Month },
                    { "day", Day },
                    { "hour", Hour },
                    { "minute", Minute },
                    { "second", Second }
                }
            };
            DaemonResponse response = await connection.MakeRequest(request).ConfigureAwait(false);
            callback?.Invoke(response, callback_state);
            return response;
        }
    }
}
