// Part of the VelleNix device SDK stand-in: the thermoelectric voltage of type K thermocouples,
// the one type its loggers take, from the ITS-90 reference functions (NIST Monograph 175), in
// millivolts against a 0 °C junction, and its inverse.
using System;
using VelleNix.Configuration;

namespace VelleNix.Units
{
    internal static class Thermocouple
    {
        private sealed class Segment
        {
            public double Low, High;
            public double[] C;
        }

        private static readonly Segment[] TypeK =
        {
            new Segment { Low = -270, High = 0, C = new[] { 0.0, 3.9450128025E-02, 2.3622373598E-05, -3.2858906784E-07, -4.9904828777E-09, -6.7509059173E-11, -5.7410327428E-13, -3.1088872894E-15, -1.0451609365E-17, -1.9889266878E-20, -1.6322697486E-23 } },
            new Segment { Low = 0, High = 1372, C = new[] { -1.7600413686E-02, 3.8921204975E-02, 1.8558770032E-05, -9.9457592874E-08, 3.1840945719E-10, -5.6072844889E-13, 5.6075059059E-16, -3.2020720003E-19, 9.7151147152E-23, -1.2104721275E-26 } }
        };

        private static Segment[] Segments(ThermocoupleTypes type)
        {
            switch (type)
            {
                case ThermocoupleTypes.K: return TypeK;
                default: throw new ArgumentException("A thermocouple type is needed to convert between voltage and temperature.", nameof(type));
            }
        }

        /// <summary>The lowest temperature of the reference function, in °C.</summary>
        public static double Minimum(ThermocoupleTypes type)
        {
            return Segments(type)[0].Low;
        }

        /// <summary>The highest temperature of the reference function, in °C.</summary>
        public static double Maximum(ThermocoupleTypes type)
        {
            Segment[] segments = Segments(type);
            return segments[segments.Length - 1].High;
        }

        /// <summary>The voltage in mV at the temperature in °C, the junction being at 0 °C.</summary>
        public static double Emf(ThermocoupleTypes type, double celsius)
        {
            Segment[] segments = Segments(type);
            Segment segment = celsius < 0 ? segments[0] : segments[segments.Length - 1];
            double emf = 0, power = 1;
            foreach (double c in segment.C)
            {
                emf += c * power;
                power *= celsius;
            }
            // Type K adds an exponential term above 0 °C.
            if (celsius >= 0)
                emf += 0.1185976 * Math.Exp(-1.183432E-04 * (celsius - 126.9686) * (celsius - 126.9686));
            return emf;
        }

        /// <summary>The temperature in °C at which the voltage in mV is reached.</summary>
        public static double Temperature(ThermocoupleTypes type, double millivolts)
        {
            double low = Minimum(type), high = Maximum(type);
            if (millivolts < Emf(type, low) || millivolts > Emf(type, high))
                throw new ArgumentOutOfRangeException(nameof(millivolts), millivolts, "The voltage is outside the thermocouple's range.");

            // The reference functions rise over their whole range, so bisection finds the one
            // temperature that gives the voltage.
            for (int i = 0; i < 100 && high - low > 1e-10; i++)
            {
                double middle = (low + high) / 2;
                if (Emf(type, middle) < millivolts)
                    low = middle;
                else
                    high = middle;
            }
            return (low + high) / 2;
        }
    }
}
