/*
 * Supplies the settings-tag texts as static string properties of one class, each read returning
 * the exact spelling of its own identifier through nameof. Nothing is stored and no state is
 * shared, so the properties can be read in any order. Because nameof is resolved at compile time,
 * renaming a property changes the text callers get, and any saved or compared text built from the
 * old name would stop matching.
 */
namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Texts for the settings tags a dosimeter reports. Display texts; the text of each key is the key's name.
    /// </summary>
    public static class SpartanStrings
    {
        /// <summary>
        /// Expression-bodied with no backing field: every read yields the same constant string,
        /// here "CommunicationDisplay".
        /// </summary>
        public static string CommunicationDisplay => nameof(CommunicationDisplay);

        /// <summary>
        /// Case and digits are kept as written, so this returns "Csave80" and an ordinal comparison
        /// must use the same capitalization.
        /// </summary>
        public static string Csave80 => nameof(Csave80);

        public static string DatTim => nameof(DatTim);

        public static string EraseLastBadMeasurement => nameof(EraseLastBadMeasurement);

        public static string Hc => nameof(Hc);

        public static string Li => nameof(Li);

        public static string LocationAndName => nameof(LocationAndName);

        public static string Power => nameof(Power);

        public static string SLEP10 => nameof(SLEP10);

        public static string Splt => nameof(Splt);

        public static string TW10 => nameof(TW10);

        public static string Temptric => nameof(Temptric);

        /// <summary>
        /// bF and bU differ only in their last letter; they are distinct keys with distinct texts.
        /// </summary>
        public static string bF => nameof(bF);

        public static string bU => nameof(bU);

        public static string babbleT => nameof(babbleT);

        public static string badSam => nameof(badSam);

        public static string badSammPcnt => nameof(badSammPcnt);

        public static string c2A => nameof(c2A);

        public static string calHistory => nameof(calHistory);

        public static string calResult => nameof(calResult);

        public static string centaur => nameof(centaur);

        public static string connLog => nameof(connLog);

        public static string cpDat => nameof(cpDat);

        public static string cpf => nameof(cpf);

        public static string dB2TW10 => nameof(dB2TW10);

        public static string doseCode => nameof(doseCode);

        public static string elvArr => nameof(elvArr);

        public static string elvFr => nameof(elvFr);

        public static string elvTo => nameof(elvTo);

        public static string fastMaxMin => nameof(fastMaxMin);

        public static string frqArr => nameof(frqArr);

        public static string frqFr => nameof(frqFr);

        public static string frqTo => nameof(frqTo);

        public static string fwRev => nameof(fwRev);

        public static string gtTDate => nameof(gtTDate);

        public static string gtTTime => nameof(gtTTime);

        public static string hideSummary => nameof(hideSummary);

        public static string hrsME => nameof(hrsME);

        /// <summary>
        /// hrsME, hrsMT and hrsMeas are three separate keys whose texts share the prefix "hrs".
        /// </summary>
        public static string hrsMT => nameof(hrsMT);

        public static string hrsMeas => nameof(hrsMeas);

        /// <summary>
        /// The trailing digit is part of the text: hwRev1 and hwRev2 return "hwRev1" and "hwRev2".
        /// </summary>
        public static string hwRev1 => nameof(hwRev1);

        public static string hwRev2 => nameof(hwRev2);

        public static string idn => nameof(idn);

        public static string impossible => nameof(impossible);

        public static string intBat => nameof(intBat);

        public static string isAou => nameof(isAou);

        public static string lineRec => nameof(lineRec);

        public static string mDC => nameof(mDC);

        public static string mF => nameof(mF);

        public static string measSet => nameof(measSet);

        public static string messageTagIndex => nameof(messageTagIndex);

        public static string metricsStatus => nameof(metricsStatus);

        /// <summary>
        /// The text of mx2lq begins with "mx2", so a prefix test for this key would also match that
        /// one; compare whole strings.
        /// </summary>
        public static string mx2 => nameof(mx2);

        public static string mx2lq => nameof(mx2lq);

        public static string mxd => nameof(mxd);

        public static string numM => nameof(numM);

        public static string oLh => nameof(oLh);

        public static string onTime => nameof(onTime);

        public static string pLo => nameof(pLo);

        public static string pM => nameof(pM);

        /// <summary>
        /// pUps and pwrUps are separate keys with different texts.
        /// </summary>
        public static string pUps => nameof(pUps);

        public static string peakSpl => nameof(peakSpl);

        /// <summary>
        /// The text is lowercase "possible"; impossible is its own key, not built from this one.
        /// </summary>
        public static string possible => nameof(possible);

        public static string protocolRev => nameof(protocolRev);

        public static string pwrUps => nameof(pwrUps);

        public static string qtwa => nameof(qtwa);

        public static string rG => nameof(rG);

        public static string rbw1 => nameof(rbw1);

        public static string sFiles => nameof(sFiles);

        public static string setMeasParam => nameof(setMeasParam);

        public static string sound1 => nameof(sound1);

        public static string sound2 => nameof(sound2);

        public static string soundLMax => nameof(soundLMax);

        public static string soundLMin => nameof(soundLMin);

        public static string soundLarge => nameof(soundLarge);

        public static string soundLevel => nameof(soundLevel);

        public static string soundPeak => nameof(soundPeak);

        public static string spl3rd => nameof(spl3rd);

        public static string splFast => nameof(splFast);

        public static string sw => nameof(sw);

        public static string temp => nameof(temp);

        public static string trig => nameof(trig);

        public static string twT => nameof(twT);

        public static string twa => nameof(twa);

        public static string uVD => nameof(uVD);

        public static string useTWA => nameof(useTWA);

        public static string useTest => nameof(useTest);

        /// <summary>
        /// Its text begins with the text of useTest, so only a whole-string comparison tells the
        /// two apart.
        /// </summary>
        public static string useTestBegins => nameof(useTestBegins);

        public static string useThres => nameof(useThres);

        /// <summary>
        /// Within this class a new key needs only another property of this form, whose identifier
        /// becomes its text.
        /// </summary>
        public static string useTintvl => nameof(useTintvl);
    }
}
