using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Core
{
    public class FftCore
    {
        /// <summary>
        /// Bits from 24 up carry the transducer type; the values below sit in the low bits.
        /// </summary>
        private static readonly int XDUCER_TYPE_SHIFT = 24;
        private static readonly int XDUCER_TYPE_ACCEL = 0x0;   // Per standard "g" table offsets... Acceleration
        private static readonly int XDUCER_TYPE_VELOC = 0x1;   // Per standard "g" table offsets... Velocity
        private static readonly int XDUCER_TYPE_DISPL = 0x2;   // Per standard "g" table offsets... Displacement


        // For conversion routines below
        private static readonly uint XDUCER_TYPE_MASK = 0xC0000000;
        /// <summary>
        /// Keeps the low 20 bits as the table value index.
        /// </summary>
        private static readonly uint XDUCER_VALUE_MASK = 0x000fffff;
        /// <summary>
        /// Each count matches its table row count: 57, 5 and 6 rows respectively.
        /// </summary>
        private static readonly uint NUM_XDUCER_ACCELERATION = 57;
        private static readonly uint NUM_XDUCER_VELOCITY = 5;
        private static readonly uint NUM_XDUCER_DISPLACEMNT = 6;

        // Tables to determine frequency distribution of energy based upon the type of collection
        private static readonly float[,] accel_conv = {
						  { 0, 		1.145f},     // 0 = 0.0005 g (+/- 0.0005 g)
						  { 50, 	0.99f},	    // 1 = 0.0007 g
						  { 100, 	0.96f},      // 2 = 0.001 g
						  { 200, 	0.92f},		// 3 = 0.002 g
						  { 300, 	0.87f},		// 4 = 0.0035 g
						  { 400, 	0.83f},		// 5 = 0.005 g
						  { 500, 	0.785f},		// 6 = 0.007 g
						  { 600, 	0.75f},		// 7 = 0.01 g
						  { 700, 	0.72f},		// 8 = 0.02 g
						  { 1000, 	0.665f},		// 9 = 0.03 g
						  { 1300, 	0.63f},		// 10 = 0.05 g
						  { 1700,	0.605f},		// 11 = 0.07 g
						  { 2300, 	0.58f},		// 12 = 0.1 g
						  { 3600, 	0.55f},		// 13 = 0.2 g
						  { 5000, 	0.54f},		// 14 = 0.3 g
						  { 7000, 	0.53f},		// 15 = 0.5 g
						  { 10000,	0.522f},		// 16 = 0.7 g
						  { 15000,	0.51f},		// 17 = 1 g  
						  { 21000,	0.5f},		// 18 = 2 g
						  { 27000,	0.49f},		// 19 = 3 g
						  { 37000,	0.48f},		// 20 = 5 g
						  { 50000,	0.47f},		// 21 = 7 g
						  { 66000,	0.46f},		// 22 = 10 g
						  { 90000,	0.45f},		// 23 = 20 g
						  { 160000,	0.43f},		// 24 = 30 g
						  { 240000,	0.42f},		// 25 = 50 g 
						  { 300000,	0.41f},		// 26 = 70 g
						  { 390000,	0.405f},		// 27 = 100 g
						  { 610000,	0.395f},		// 28 = 200 g
						  { 740000,	0.39f},		// 29 = 300 g  
						  { 810000,	0.38f},		// 30 = 500 g
						  { 1000000,	0.37f},		// 31 = 700 g
						  { 1200000,	0.36f},		// 32 = 1000 g
						  { 1400000,	0.35f},		// 33 = 1200 g  
						  { 1600000,	0.34f},		// 34 = 1500 g
						  { 1800000,	0.33f},		// 35 = 1700 g
						  { 2000000,	0.325f},  // 36 = 2000 g
						  { 2800000,	0.315f},  // 37 = 3000 g
						  { 3900000,	0.31f},   // 38 = 4000 g
						  { 5100000,	0.30f},   // 39 = 5000 g
						  { 6200000,	0.29f},   // 40 = 6200 g
						  { 7000000,	0.28f},   // 41 = 7000 g
						  { 8200000,	0.275f},  // 42 = 8000 g
						  { 9500000,	0.27f},   // 43 = 9000 g
						  { 1.0E+07f,	0.265f},  // 44 = 10000 g
						  { 1.1E+07f,	0.262f},  // 45 = 12000 g
						  { 1.3E+07f,	0.259f},  // 46 = 15000 g
						  { 1.5E+07f,	0.255f},  // 47 = 17000 g
						  { 1.7E+07f,	0.2525f}, // 48 = 20000 g
						  { 1.8E+07f,	0.249f},  // 49 = 30000 g
						  { 2.6E+07f,	0.245f},  // 50 = 40000 g
						  { 2.8E+07f,	0.242f},  // 51 = 50000 g  
						  { 3.3E+07f,	0.238f},  // 52 = 70000 g
						  { 3.7E+07f,	0.2375f}, // 53 = 100000 g
						  { 4.6E+07f,	0.236f},  // 54 = 150000 g
						  { 5.6E+07f,	0.235f},  // 55 = 200000 g
						  { 6.5E+07f,	0.234f}   // 56 = 300000 g 
						};

        // Velocity to frequency conversion
        private static readonly float[,] velocity_conv = {
						  { 0, 0.95f},		// 0 = 0.001 in/s
						  { 47, 0.79f},		// 1 = 0.005 in/s
						  { 96, 0.5f},		// 2 = 0.05 in/s
						  { 35400, 0.31f},	// 3 = 2 in/s
						  { 61500, 0.257f}	// 4 = 5 in/s
						};
        // 2: 0.0508m/s = 0.05in/s

        // Displacement to frequency conversion
        private static readonly float[,] displacemnt_conv = {
						  { 0, 48500},		// 0 = 0.00001 in
						  { 15700, 16100},	// 1 = 0.00006 in
						  { 48000, 6000},	// 2 = 0.0005 in
						  { 137000, 1900},	// 3 = 0.005 in
						  { 435000, 580},	// 4 = 0.05 in
						  { 646000, 438}	// 5 = 0.2 in
						};

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FftCore() { }
    }
}
