/*
 * Holds one rhino's record as settable properties: identity, parentage, ownership, notching,
 * introduction, capture and mortality details. Helper methods turn each optional value into text.
 * Date helpers wrap the value as #yyyy-MM-dd#, number helpers give the value's default ToString
 * form, and every helper returns the word NULL when the value is absent.
 */
using System;

namespace MelleNo
{
    public class cRhino
    {
        /// <summary>
        /// mothersid acts as a sentinel: any value of -1 or below yields NULL, while 0 and up are
        /// written as digits, so mothersid 12 gives "12" and -1 gives NULL.
        /// </summary>
        public string motherstring()
        {
            if (mothersid > -1)
                return (mothersid.ToString());
            else
                return "NULL";
        }

        // Can handle a null date.
        public string dateofbirthtostring()
        {
            // The custom format uses literal dashes and a zero-padded year, month and day, so the
            // result is always # plus ten characters plus #, whatever separator the culture uses
            // for dates.
            if (dateofbirth.HasValue)
                return "#" + dateofbirth.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        // Can handle a null date.
        public string dateofownershiptostring()
        {
            if (dateownershipconferred.HasValue)
                return "#" + dateownershipconferred.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        public double ID { get; set; }
        public string name { get; set; }
        public string oldname { get; set; }
        public string sex { get; set; }
        public int section { get; set; }
        public string sectionname { get; set; }
        /// <summary>
        /// Not nullable, so a missing mother has to be stored as a negative number; motherstring
        /// relies on that to return NULL.
        /// </summary>
        public int mothersid { get; set; }
        public int sireid { get; set; }
        public string area { get; set; }
        public DateTime? dateofbirth { get; set; }
        public DateTime? dateownershipconferred { get; set; }
        public string ownership { get; set; }
        public bool inpopulation { get; set; }
        public bool atmothersfoot { get; set; }
        public bool ignoreinpopestimate { get; set; }
        public string notes { get; set; }

        public string earthrangerid { get; set; }

        // translocation information
        public bool clean { get; set; }
        public int? notchno { get; set; }      // notch number, rhinos can have a unique number and a notch number
        public DateTime? notchdate { get; set; }
        public string transmitterfreq{ get; set; }
        public string anttransponder { get; set; }
        public string postransponder { get; set; }
        public string necktransponder { get; set; }
        public double? notchdds { get; set; }
        public double? notchdde { get; set; }
        public string notcharea { get; set; }

        public string notchdatestring()
        {
            if (notchdate.HasValue)
                return "#" + notchdate.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        /// <summary>
        /// ToString on the nullable double uses the current culture, so 1.5 may come out as "1,5"
        /// on machines whose decimal separator is a comma; unlike the dates, no fixed format is
        /// applied.
        /// </summary>
        public string notchddsstring()
        {
            if (notchdds.HasValue)
                return notchdds.ToString();
            else
                return "NULL";
        }

        public string notchddestring()
        {
            if (notchdde.HasValue)
                return notchdde.ToString();
            else
                return "NULL";
        }

        /// <summary>
        /// The HasValue test is written negated here, but the result matches the other helpers:
        /// NULL when empty, otherwise the integer's digits.
        /// </summary>
        public string notchstring()
        {
            if (notchno.HasValue == false)
                return "NULL";
            else
                return notchno.ToString();
        }

        public DateTime? introductiondate { get; set; }
        public string sourcepopulation { get; set; }
        public string bodycondition { get; set; }
        public double? introductiondds { get; set; }
        public double? introductiondde { get; set; }
        public string introductionarea { get; set; }

        /// <summary>
        /// As with every date helper, an empty value gives NULL with no # marks, so the marks
        /// appear only around real dates.
        /// </summary>
        public string dateofintroductiontostring()
        {
            if (introductiondate.HasValue)
                return "#" + introductiondate.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        public string introductionddstostring()
        {
            if (introductiondds.HasValue)
                return introductiondds.ToString();
            else
                return "NULL";
        }

        public string introductionddetostring()
        {
            if (introductiondde.HasValue)
                return introductiondde.ToString();
            else
                return "NULL";
        }

        /// <summary>
        /// Capture details mirror the notch and introduction groups: a nullable date, a nullable
        /// dds and dde pair and an area string, with each nullable value paired with a helper
        /// method below.
        /// </summary>
        public DateTime? capturedate { get; set; }
        public double? capturedds { get; set; }
        public double? capturedde { get; set; }
        public string capturearea { get; set; }
        public string destination { get; set; }
        public bool successfulltranslocation { get; set; }
        public string capturecomments { get; set; }

        public string dateofcapturetostring()
        {
            if (capturedate.HasValue)
                return "#" + capturedate.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        public string captureddstostring()
        {
            if (capturedds.HasValue)
                return capturedds.ToString();
            else
                return "NULL";
        }

        public string captureddetostring()
        {
            if (capturedde.HasValue)
                return capturedde.ToString();
            else
                return "NULL";
        }

        /// <summary>
        /// Mortality keeps two separate nullable dates, carcass found and death, each with its own
        /// helper, so either one can be set without the other.
        /// </summary>
        public DateTime? datecarcassfound { get; set; }
        public string timesincedeath { get; set; }
        public DateTime? dateofdeath { get; set; }
        public double? mortalitydds { get; set; }
        public double? mortalitydde { get; set; } 
        public string mortalityarea { get; set; }
        public string causeofdeath { get; set; }
        public string howcarcassfound { get; set; }
        public bool pmconducted { get; set; }
        public bool presumeddead { get; set; }
        public string mortalitynotes { get; set; }

        public bool skullcollected { get; set; }
        public bool hornscollected { get; set; }
        public string skullwhynot { get; set; }
        public string hornswhynot { get; set; }
        public string skulldestination { get; set; }
        public string skulltagno { get; set; }

        /// <summary>
        /// Horn mass, length and circumference are strings, not numbers, so they have no NULL
        /// helper and hold whatever text is given, including null.
        /// </summary>
        public string anthorndestination { get; set; }
        public string anthorntagno { get; set; }
        public string anthornmass { get; set; }
        public string anthornlength { get; set; }
        public string anthornbasalcircum { get; set; }

        public string poshorndestination { get; set; }
        public string poshorntagno { get; set; }
        public string poshornmass { get; set; }
        public string poshornlength { get; set; }
        public string poshornbasalcircum { get; set; }

        public string ageatdeathhitchins { get; set; }
        public string ageatdeathgoddard { get; set; }

        // Can handle a null date.
        public string dateofdeathtostring()
        {
            if (dateofdeath.HasValue)
                return "#" + dateofdeath.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        public string carcassdatetostring()
        {
            if (datecarcassfound.HasValue)
                return "#" + datecarcassfound.Value.ToString("yyyy-MM-dd") + "#";
            else
                return "NULL";
        }

        /// <summary>
        /// Same rule as the notch and capture helpers: the double's culture-formatted text, or NULL
        /// when mortalitydds is empty.
        /// </summary>
        public string mortalityddstostring()
        {
            if (mortalitydds.HasValue)
                return mortalitydds.ToString();
            else
                return "NULL";
        }

        public string mortalityddetostring()
        {
            if (mortalitydde.HasValue)
                return mortalitydde.ToString();
            else
                return "NULL";
        }
        

        public string calfname { get; set; }

    }
}
