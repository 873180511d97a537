/*
 * Holds the outcome of one slicing run: the session set it came from, a timestamp, the produced
 * G-code text, the part mass and a time value. Every property is a plain get/set over its backing
 * field with no checks, so any value, including null for the reference members, is stored as
 * given.
 */
using Aura2.SettingsDB.Models;
using System;

namespace Aura2.SlicingEngine
{
    public class IGenerationResult
    {
        private Aura2.SettingsDB.Models.SessionSet sessionSet;

        private System.DateTime dateTime;

        /// <summary>
        /// The whole G-code output is kept here as a single string.
        /// </summary>
        private string gCode;

        private double partMass;

        private double time;

        public Aura2.SettingsDB.Models.SessionSet SessionSet
        {
            get
            {
                return sessionSet;
            }
            set
            {
                sessionSet = value;
            }
        }

        public System.DateTime DateTime
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
            }
        }

        public string GCode
        {
            get
            {
                return gCode;
            }
            set
            {
                gCode = value;
            }
        }

        public double PartMass
        {
            get
            {
                return partMass;
            }
            set
            {
                partMass = value;
            }
        }

        public double Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
    }
}
