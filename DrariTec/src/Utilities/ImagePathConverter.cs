/*
 * Converts between image ids and bundled image file names for XAML bindings, using one fixed table
 * in both directions.
 */
using System.Collections.Generic;
using BrireTo.SDK.LorvaDex.Core;
using Xamarin.Forms;

namespace DrariTec.Utilities
{
    public class ImagePathConverter : IValueConverter
    {
        /// <summary>
        /// Several ids share one file, so the table is not one-to-one: M711, M720 and M730 all map
        /// to the 700-series image.
        /// </summary>
        private Dictionary<ImageId, string> ImageMapping = new Dictionary<ImageId, string>()
        {
            { ImageId.BluetoothConnected, "bluetooth_connected.png" },
            { ImageId.BluetoothDisconnected, "bluetooth_disconnected.png" },
            { ImageId.CalibrationNeeded, "question_Atlas.png" },
            { ImageId.ConnectionProperties, "triangle_down.png" },
            { ImageId.CorrectRhombus, "correctrhombus.png" },
            { ImageId.CorrectRhombusSelected, "correctrhombus_sel.png" },
            { ImageId.DBSelectRow, "triangle_right_right.png" },
            { ImageId.LogInformation, "log_information.png" },
            { ImageId.M711, "default_700_series.png" },
            { ImageId.M720, "default_700_series.png" },
            { ImageId.M730, "default_700_series.png" },
            { ImageId.M876, "default_800_series.png" },
            { ImageId.Nl32, "default_NL328x.png" },
            { ImageId.Nl42, "default_NL328x.png" },
            { ImageId.Nl62, "default_NL328x.png" },
            { ImageId.Emulating, "emulating.png" }
        };

        /// <summary>
        /// The image file of an image id; an id with no image of its own shows none.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not an ImageId also yields null.
            return value is ImageId id && ImageMapping.TryGetValue(id, out var file) ? file : null;
        }

        /// <summary>
        /// Returns the key of the first pair, in the dictionary's enumeration order, whose file
        /// name equals the value. For a shared file such as the 700-series image, only one of its
        /// ids can come back. A non-string or unknown value gives null.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            foreach (var pair in ImageMapping)
            {
                if (pair.Value == value as string)
                    return pair.Key;
            }
            return null;
        }
    }
}
