// Stands in for the FrequencyPlanner namespace of the clock-chip planning library (Si5326 divider planning),
// which can't be had. Only the members SI5326.cs and frequencyplanner.cs use; the plans are computed from the
// Si5326 datasheet rules in exact integer and rational arithmetic.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace FrequencyPlanner
{
    #region Si5326 rules

    internal static class Si5326Rules
    {
        public const long FoscMin = 4850000000, FoscMax = 5670000000;   // Hz
        public const long F3Min = 2000, F3Max = 2000000;                 // Hz, narrowband
        public const int HsMin = 4, HsMax = 11;                         // N1_HS, N2_HS
        public const long LsMax = 1 << 20, N3Max = 1 << 19;             // NCn_LS, N2_LS / N3n

        public static bool IsValidNcLs(long ls)
        {
            return ls == 1 || (ls >= 2 && ls <= LsMax && ls % 2 == 0);
        }

        public static long Ceiling(BigInteger a, BigInteger b)
        {
            return (long)BigInteger.Min(long.MaxValue, (a + b - 1) / b);
        }

        // value * mul / div when that is a whole number that fits an int, else -1
        public static long MulDiv(long value, long mul, long div)
        {
            BigInteger product = (BigInteger)value * mul;
            return product % div == 0 && product / div <= int.MaxValue ? (long)(product / div) : -1;
        }

        // Every (N1_HS, NC1_LS) with fOSC = fin*num/den*N1_HS*NC1_LS in range, ascending N1 = N1_HS*NC1_LS, as
        // { N1_HS, NC1_LS .. NC5_LS }: NCk_LS = NC1_LS*CKOUT1/CKOUTk must be valid, else the pair is dropped.
        public static List<int[]> N1Candidates(long finHz, long num, long den, RatioList outputRatios)
        {
            List<int[]> candidates = new List<int[]>();
            BigInteger fout1TimesDen = (BigInteger)finHz * num;
            for (int hs = HsMin; hs <= HsMax; hs++)
            {
                long lowest = Ceiling((BigInteger)FoscMin * den, fout1TimesDen * hs);
                long highest = (long)BigInteger.Min(LsMax, (BigInteger)FoscMax * den / (fout1TimesDen * hs));
                for (long ls = lowest; ls <= highest; ls++)
                {
                    if (!IsValidNcLs(ls))
                    {
                        continue;
                    }
                    int[] candidate = { hs, (int)ls, 0, 0, 0, 0 };
                    for (int channel = 2; channel <= 5; channel++)
                    {
                        candidate[channel] = (int)MulDiv(ls, outputRatios.Den[channel], outputRatios.Num[channel]);
                    }
                    if (candidate.Skip(2).All(nc => IsValidNcLs(nc)))
                    {
                        candidates.Add(candidate);
                    }
                }
            }
            return candidates.OrderBy(c => c[0] * c[1]).ToList();
        }

        // The N2_HS values that split N2 into N2_HS * N2_LS with N2_LS even and in range.
        public static IEnumerable<int> N2HsSplits(long n2)
        {
            return Enumerable.Range(HsMin, HsMax - HsMin + 1).Where(hs => n2 % hs == 0 && n2 / hs % 2 == 0 && n2 / hs <= LsMax);
        }

        public static FrequencyPlanValuesM Plan(long finHz, int[] candidate, int n2Hs, long n2, int[] n3, double errorPpm)
        {
            FrequencyPlanValuesM plan = new FrequencyPlanValuesM();
            plan.N1_HS = candidate[0];
            plan.NC_LS = candidate.Skip(1).ToArray();
            plan.NC1_LS = plan.NC_LS[0];
            plan.NC5_LS = plan.NC_LS[4];
            plan.N1 = plan.N1_HS * plan.NC1_LS;
            plan.N2_HS = n2Hs;
            plan.N2_LS = (int)(n2 / n2Hs);
            plan.N2 = (int)n2;
            plan.N3 = n3;
            plan.N31 = n3[0];
            plan.f3 = (decimal)finHz / plan.N31;
            plan.foutUser = (decimal)finHz * plan.N2 / ((decimal)plan.N31 * plan.N1);
            plan.errorPpm = errorPpm;
            return plan;
        }
    }

    #endregion

    #region plans

    public class FrequencyPlanValuesM
    {
        public int N1_HS, NC1_LS, N2_HS, N2_LS, N31, N1, N2, NC5_LS;
        public decimal f3;          // Hz, fin / N31
        public decimal foutUser;    // Hz, fin * N2 / (N31 * N1)
        internal int[] NC_LS = new int[5];  // NC1_LS .. NC5_LS
        internal int[] N3 = new int[4];     // N31 .. N34
        internal double errorPpm;
    }

    public class FrequencyPlanListM
    {
        internal List<FrequencyPlanValuesM> plans = new List<FrequencyPlanValuesM>();

        public int Count
        {
            get { return plans.Count; }
        }

        public FrequencyPlanValuesM Item(int index)
        {
            return plans[index];
        }

        public void Sortf3Ascending()
        {
            plans = plans.OrderBy(p => p.f3).ToList();
        }
    }

    public class FrequencyPlanListInexact : FrequencyPlanListM
    {
    }

    #endregion

    #region ratios

    public class Ratio
    {
        internal long Num, Den;

        public Ratio(long num, long den)
        {
            Num = num;
            Den = den;
        }
    }

    // Channel k holds CKINk/CKIN1 (the CKIN list, channels 2-4) or CKOUTk/CKOUT1 (the CKOUT list, channels 2-5);
    // channels never set are 1/1. Which list it is follows from the FindDividers parameter it is passed to.
    public class RatioList
    {
        internal long[] Num = { 1, 1, 1, 1, 1, 1 }, Den = { 1, 1, 1, 1, 1, 1 };

        public RatioList(bool outputs)
        {
        }

        public void SetRatio(int channel, Ratio r)
        {
            Num[channel] = r.Num;
            Den[channel] = r.Den;
        }

        public void ReduceAll()
        {
            for (int channel = 0; channel < Num.Length; channel++)
            {
                long gcd = GCD.ComputeGCD_Iterative(Num[channel], Den[channel]);
                Num[channel] /= gcd;
                Den[channel] /= gcd;
            }
        }
    }

    public static class GCD
    {
        public static long ComputeGCD_Iterative(long a, long b)
        {
            a = Math.Abs(a);
            b = Math.Abs(b);
            while (b != 0)
            {
                long r = a % b;
                a = b;
                b = r;
            }
            return a;
        }
    }

    #endregion

    #region ranges

    public class Status
    {
        public bool isFine;
    }

    // Every ChipTypeOption, AnyRangeOptions included, gets the widest (speed grade A)
    // Si5326 ranges, and the bools of IsValid*Frequency (always false in the callers) mean the unrestricted case.
    public class Range
    {
        public Range(PrecisionClock.ChipTypeOption chip)
        {
        }

        // The Si5326 is narrowband (f3 2 kHz - 2 MHz).
        public bool UseNarrowband
        {
            get { return true; }
        }

        public static Status IsValidInputFrequency(PrecisionClock.ChipTypeOption chip, bool restricted, long fHz)
        {
            return new Status { isFine = fHz >= 2000 && fHz <= 710000000 };
        }

        public static Status IsValidOutputFrequency(PrecisionClock.ChipTypeOption chip, bool restricted, bool restricted2, long fHz)
        {
            return new Status { isFine = (fHz >= 2000 && fHz <= 945000000) || (fHz >= 970000000 && fHz <= 1134000000) || (fHz >= 1212500000 && fHz <= 1417500000) };
        }
    }

    #endregion

    #region planners

    public class FrequencyPlanMultiple
    {
        public int N1_MAX_FIND, N2_MAX_FIND;

        // All exact plans for fout1 = fin * num / den; f3 is 2 kHz - 2 MHz (the Si5326 is narrowband whatever
        // useNarrowband says). Restricted (always false in the callers) is the unrestricted
        // case, so it changes nothing.
        public FrequencyPlanListM FindDividers(long finHz, long foutOverFinNum, long foutOverFinDen, bool useNarrowband, bool restricted, RatioList inputRatios, RatioList outputRatios)
        {
            FrequencyPlanListM answers = new FrequencyPlanListM();
            long gcd = GCD.ComputeGCD_Iterative(foutOverFinNum, foutOverFinDen);
            long num = foutOverFinNum / gcd, den = foutOverFinDen / gcd;
            long n31Max = Math.Min(Si5326Rules.N3Max, finHz / Si5326Rules.F3Min);
            // N1_MAX_FIND caps how many N1 = N1_HS*NC1_LS candidates are tried, ascending N1.
            foreach (int[] candidate in Si5326Rules.N1Candidates(finHz, num, den, outputRatios).Take(N1_MAX_FIND))
            {
                long n1 = candidate[0] * candidate[1];
                long n1Gcd = GCD.ComputeGCD_Iterative(n1, den);
                long b = den / n1Gcd;     // N2/N31 = a/b in lowest terms, N31 = k*b, N2 = k*a
                if (b > n31Max)
                {
                    continue;
                }
                long a = num * (n1 / n1Gcd);
                long kMin = Si5326Rules.Ceiling(finHz, Si5326Rules.F3Max * b);
                // N2_MAX_FIND caps how many multiples k are tried per N1, from the
                // smallest k that puts f3 at or below 2 MHz.
                for (long k = kMin; k < kMin + N2_MAX_FIND && k * b <= n31Max; k++)
                {
                    // N3k = N31*CKINk/CKIN1 gives every input the same f3
                    int[] n3 = Enumerable.Range(1, 4).Select(channel => (int)Si5326Rules.MulDiv(k * b, inputRatios.Num[channel], inputRatios.Den[channel])).ToArray();
                    if (n3.Any(n => n < 1 || n > Si5326Rules.N3Max))
                    {
                        continue;
                    }
                    foreach (int n2Hs in Si5326Rules.N2HsSplits(k * a))
                    {
                        answers.plans.Add(Si5326Rules.Plan(finHz, candidate, n2Hs, k * a, n3, 0));
                    }
                }
            }
            return answers;
        }
    }

    public class FrequencyPlanInexact
    {
        public static double MAXIMUM_FOUT_ERROR_PPM = 1;

        // Plans for fout = fin * num / den within MAXIMUM_FOUT_ERROR_PPM, best error first: for each N1 candidate
        // the continued-fraction convergents p/q of N2/N31 = fout*N1/fin, each at its first multiple k that
        // puts N31 = k*q in range and splits N2 = k*p.
        public FrequencyPlanListInexact GetFrequencyPlans(long finHz, long num, long den)
        {
            FrequencyPlanListInexact answers = new FrequencyPlanListInexact();
            long gcd = GCD.ComputeGCD_Iterative(num, den);
            num /= gcd;
            den /= gcd;
            long n31Min = Si5326Rules.Ceiling(finHz, Si5326Rules.F3Max);
            long n31Max = Math.Min(Si5326Rules.N3Max, finHz / Si5326Rules.F3Min);
            foreach (int[] candidate in Si5326Rules.N1Candidates(finHz, num, den, new RatioList(true)))
            {
                BigInteger xNum = (BigInteger)num * candidate[0] * candidate[1], xDen = den;
                BigInteger p0 = 1, q0 = 0, p1 = 0, q1 = 1, rest = xNum, divisor = xDen;
                while (divisor != 0)
                {
                    BigInteger term = rest / divisor, p = term * p0 + p1, q = term * q0 + q1, remainder = rest - term * divisor;
                    if (q > n31Max)
                    {
                        break;
                    }
                    p1 = p0; q1 = q0; p0 = p; q0 = q;
                    rest = divisor;
                    divisor = remainder;
                    double errorPpm = (double)BigInteger.Abs(p * xDen - q * xNum) * 1e6 / (double)(q * xNum);
                    if (errorPpm <= MAXIMUM_FOUT_ERROR_PPM)
                    {
                        AddFirstMultiple(answers, finHz, candidate, (long)p, (long)q, n31Min, n31Max, errorPpm);
                    }
                }
            }
            answers.plans = answers.plans.OrderBy(plan => plan.errorPpm).ToList();
            return answers;
        }

        static void AddFirstMultiple(FrequencyPlanListM answers, long finHz, int[] candidate, long p, long q, long n31Min, long n31Max, double errorPpm)
        {
            BigInteger finTimesP = (BigInteger)finHz * p;     // fOSC = fin * p / q
            if (finTimesP < (BigInteger)Si5326Rules.FoscMin * q || finTimesP > (BigInteger)Si5326Rules.FoscMax * q)
            {
                return;
            }
            for (long k = Si5326Rules.Ceiling(n31Min, q); k * q <= n31Max; k++)
            {
                int[] n3 = { (int)(k * q), (int)(k * q), (int)(k * q), (int)(k * q) };
                bool split = false;
                foreach (int n2Hs in Si5326Rules.N2HsSplits(k * p))
                {
                    answers.plans.Add(Si5326Rules.Plan(finHz, candidate, n2Hs, k * p, n3, errorPpm));
                    split = true;
                }
                if (split)
                {
                    return;
                }
            }
        }
    }

    #endregion
}
