using System;

namespace Aura.Printing.Domain.Entities
{
    /// <summary>
    /// Company statistics.
    /// </summary>
    public class CompanyStat
    {
        private readonly Guid _id;
        private readonly Guid _companyId;
        private int _jobCountWeek;
        private int _jobCountMonth;
        private int _jobCountYear;
        private int _jobCountWhole;
        private int _sourceCount;
        private long _printTimeWeekS;
        private long _printTimeMonthS;
        private long _printTimeYearS;
        private long _printTimeWholeS;
        private double _plasticConsumedGr;
        private double _compositeConsumedM;
        private double _workloadAvg;
        private int _usersCount;
        private int _printersCount;

        /// <summary>
        /// Company statistics id.
        /// </summary>
        public virtual Guid Id
        {
            get => _id;
            init => _id = value;
        }

        /// <summary>
        /// Company id.
        /// </summary>
        public virtual Guid CompanyId
        {
            get => _companyId;
            init => _companyId = value;
        }

        /// <summary>
        /// Total number of print jobs in the last week.
        /// </summary>
        public virtual int JobCountWeek
        {
            get => _jobCountWeek;
            set => _jobCountWeek = value;
        }

        /// <summary>
        /// Total number of print jobs in the last month (4 weeks).
        /// </summary>
        public virtual int JobCountMonth
        {
            get => _jobCountMonth;
            set => _jobCountMonth = value;
        }

        /// <summary>
        /// Total number of print jobs in the last year (52 weeks).
        /// </summary>
        public virtual int JobCountYear
        {
            get => _jobCountYear;
            set => _jobCountYear = value;
        }

        /// <summary>
        /// Total number of print jobs.
        /// </summary>
        public virtual int JobCountWhole
        {
            get => _jobCountWhole;
            set => _jobCountWhole = value;
        }

        /// <summary>
        /// Total number of sources.
        /// </summary>
        public virtual int SourceCount
        {
            get => _sourceCount;
            set => _sourceCount = value;
        }

        /// <summary>
        /// Print time in seconds in the last week.
        /// </summary>
        public virtual long PrintTimeWeekS
        {
            get => _printTimeWeekS;
            set => _printTimeWeekS = value;
        }

        /// <summary>
        /// Print time in seconds in the last month (4 weeks).
        /// </summary>
        public virtual long PrintTimeMonthS
        {
            get => _printTimeMonthS;
            set => _printTimeMonthS = value;
        }

        /// <summary>
        /// Print time in seconds in the last year (52 weeks).
        /// </summary>
        public virtual long PrintTimeYearS
        {
            get => _printTimeYearS;
            set => _printTimeYearS = value;
        }

        /// <summary>
        /// Total print time in seconds
        /// </summary>
        public virtual long PrintTimeWholeS
        {
            get => _printTimeWholeS;
            set => _printTimeWholeS = value;
        }

        /// <summary>
        /// Total plastic consumed in grams
        /// </summary>
        public virtual double PlasticConsumedGr
        {
            get => _plasticConsumedGr;
            set => _plasticConsumedGr = value;
        }

        /// <summary>
        /// Total composite consumed.
        /// </summary>
        public virtual double CompositeConsumedM
        {
            get => _compositeConsumedM;
            set => _compositeConsumedM = value;
        }

        /// <summary>
        /// The average workload of all the sources (print queues).
        /// </summary>
        public virtual double WorkloadAvg
        {
            get => _workloadAvg;
            set => _workloadAvg = value;
        }

        /// <summary>
        /// Total number of monolith users.
        /// </summary>
        public virtual int UsersCount
        {
            get => _usersCount;
            set => _usersCount = value;
        }

        /// <summary>
        /// Total printers number
        /// </summary>
        public virtual int PrintersCount
        {
            get => _printersCount;
            set => _printersCount = value;
        }

        /// <summary>
        /// All statistics are taken as given, for example a week count of 5 with a month count of 3
        /// is accepted; callers keep the windows consistent.
        /// </summary>
        public CompanyStat(Guid id, Guid companyId, int jobCountWeek, int jobCountMonth, int jobCountYear,
            int jobCountWhole, int sourceCount, long printTimeWeekS, long printTimeMonthS, long printTimeYearS,
            long printTimeWholeS, double plasticConsumedGr, double compositeConsumedM, double workloadAvg,
            int usersCount, int printersCount)
        {
            _id = id;
            _companyId = companyId;
            _jobCountWeek = jobCountWeek;
            _jobCountMonth = jobCountMonth;
            _jobCountYear = jobCountYear;
            _jobCountWhole = jobCountWhole;
            _sourceCount = sourceCount;
            _printTimeWeekS = printTimeWeekS;
            _printTimeMonthS = printTimeMonthS;
            _printTimeYearS = printTimeYearS;
            _printTimeWholeS = printTimeWholeS;
            _plasticConsumedGr = plasticConsumedGr;
            _compositeConsumedM = compositeConsumedM;
            _workloadAvg = workloadAvg;
            _usersCount = usersCount;
            _printersCount = printersCount;
        }
    }
}
