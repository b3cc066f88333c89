// Stand-in for PsychroLib.Psychrometrics (the PsychroLib library, not available): humidity ratio
// from dry and wet bulb temperatures and relative humidity from humidity ratio, by the ASHRAE
// Handbook Fundamentals (2017, chapter 1) equations, in SI units: temperatures in °C, pressures
// in Pa, humidity ratios in kg of water per kg of dry air, relative humidity as a fraction.
using System;

namespace PsychroLib
{
    public enum UnitSystem
    {
        SI
    }

    public class Psychrometrics
    {
        /// <summary>Ratio of the molecular masses of water and dry air.</summary>
        private const double MassRatio = 0.621945;

        /// <summary>The smallest humidity ratio returned.</summary>
        private const double MinHumRatio = 1e-7;

        private const double TriplePoint = 0.01;

        public Psychrometrics(UnitSystem unitSystem)
        {
        }

        /// <summary>
        /// The humidity ratio of air at the dry bulb temperature with the wet bulb temperature and
        /// pressure (ASHRAE eq. 33 above freezing, 35 below).
        /// </summary>
        public double GetHumRatioFromTWetBulb(double tDryBulb, double tWetBulb, double pressure)
        {
            if (tWetBulb > tDryBulb)
                throw new ArgumentException("Wet bulb temperature is above dry bulb temperature.");
            double wsStar = GetSatHumRatio(tWetBulb, pressure);
            double humRatio = tWetBulb >= 0
                ? ((2501 - 2.326 * tWetBulb) * wsStar - 1.006 * (tDryBulb - tWetBulb)) / (2501 + 1.86 * tDryBulb - 4.186 * tWetBulb)
                : ((2830 - 0.24 * tWetBulb) * wsStar - 1.006 * (tDryBulb - tWetBulb)) / (2830 + 1.86 * tDryBulb - 2.1 * tWetBulb);
            return Math.Max(humRatio, MinHumRatio);
        }

        /// <summary>
        /// The relative humidity of air at the dry bulb temperature with the humidity ratio and
        /// pressure: the vapour pressure (eq. 20) over the saturation pressure.
        /// </summary>
        public double GetRelHumFromHumRatio(double tDryBulb, double humRatio, double pressure)
        {
            if (humRatio < 0)
                throw new ArgumentException("Humidity ratio is negative.");
            double boundedHumRatio = Math.Max(humRatio, MinHumRatio);
            double vapPres = pressure * boundedHumRatio / (MassRatio + boundedHumRatio);
            return Math.Min(Math.Max(vapPres / GetSatVapPres(tDryBulb), 0), 1);
        }

        /// <summary>The humidity ratio of saturated air (eq. 23).</summary>
        private static double GetSatHumRatio(double tDryBulb, double pressure)
        {
            double satVapPres = GetSatVapPres(tDryBulb);
            return Math.Max(MassRatio * satVapPres / (pressure - satVapPres), MinHumRatio);
        }

        /// <summary>
        /// The saturation vapour pressure over ice (eq. 5) or liquid water (eq. 6).
        /// </summary>
        private static double GetSatVapPres(double tDryBulb)
        {
            double t = tDryBulb + 273.15;
            double lnPws = tDryBulb <= TriplePoint
                ? -5.6745359E+03 / t + 6.3925247 - 9.677843E-03 * t + 6.2215701E-07 * t * t + 2.0747825E-09 * Math.Pow(t, 3) - 9.484024E-13 * Math.Pow(t, 4) + 4.1635019 * Math.Log(t)
                : -5.8002206E+03 / t + 1.3914993 - 4.8640239E-02 * t + 4.1764768E-05 * t * t - 1.4452093E-08 * Math.Pow(t, 3) + 6.5459673 * Math.Log(t);
            return Math.Exp(lnPws);
        }
    }
}
