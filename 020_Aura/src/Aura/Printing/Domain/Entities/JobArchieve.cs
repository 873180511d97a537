/*
 * Past job entity kept for statistics. Its fields mirror Job, but the start time, end time and end
 * status can only be set by the constructor or an initializer, and they stay fixed afterwards.
 * Source, Printer and MaterialConsumptions are not assigned by the constructor.
 */
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities
{
	/// <summary>
	/// An instance of a print job object, in past, for statistical purposes.
	/// </summary>
	public class JobArchieve
	{
		private readonly Guid _id;
		private readonly Guid _companyId;
		/// <summary>
		/// Unlike Job's PrintJobSourceId, this foreign key is named SourceId.
		/// </summary>
		private Guid? _sourceId;
		private Guid? _userId;
		private string? _localFilename; // original norroZa filename
		private Guid _printerId;
		private readonly DateTime _creationDateTime;
		/// <summary>
		/// Readonly, unlike Job's settable ActualStartTime, so the recorded start cannot change
		/// once the archive entry exists.
		/// </summary>
		private readonly DateTime? _actualStartTime;
		private readonly DateTime? _endTime;
		/// <summary>
		/// EndStatus is defined outside this namespace and is imported via Aura.API.Contract.
		/// </summary>
		private readonly EndStatus _endStatus;
		/// <summary>
		/// Not readonly: besides the ids and filename, this is the only scalar that can change
		/// after construction.
		/// </summary>
		private int _errorCount;

		public virtual Guid Id
		{
			get => _id;
			init => _id = value;
		}

		public virtual Guid CompanyId
		{
			get => _companyId;
			init => _companyId = value;
		}

		public virtual Guid? SourceId
		{
			get => _sourceId;
			set => _sourceId = value;
		}

		/// <summary>
		/// Declared non-nullable, yet nothing here assigns it, so it is null until a caller sets
		/// it.
		/// </summary>
		public virtual Source Source{ get; set; }

		public virtual Guid? UserId
		{
			get => _userId;
			set => _userId = value;
		}

		public virtual string? LocalFilename
		{
			get => _localFilename;
			set => _localFilename = value;
		}

		public virtual Guid PrinterId
		{
			get => _printerId;
			set => _printerId = value;
		}

		public virtual Printer Printer { get; set; }

		public virtual DateTime CreationDateTime
		{
			get => _creationDateTime;
			init => _creationDateTime = value;
		}

		public virtual DateTime? ActualStartTime
		{
			get => _actualStartTime;
			init => _actualStartTime = value;
		}

		public virtual DateTime? EndTime
		{
			get => _endTime;
			init => _endTime = value;
		}

		public virtual EndStatus EndStatus
		{
			get => _endStatus;
			init => _endStatus = value;
		}

		public virtual int ErrorCount
		{
			get => _errorCount;
			set => _errorCount = value;
		}

		/// <summary>
		/// The constructor never fills this, so it is null until assigned.
		/// </summary>
		public IEnumerable<MaterialConsumptionArchive> MaterialConsumptions { get; set; }

		/// <summary>
		/// The parameter order differs from Job's: userId comes before localFilename, and there is
		/// no order argument.
		/// </summary>
		public JobArchieve(Guid id, Guid companyId, Guid? sourceId, Guid? userId, string localFilename, Guid printerId,DateTime creationDateTime, DateTime? actualStartTime, DateTime? endTime, EndStatus endStatus, int errorCount)
		{
			_id = id;
			_companyId = companyId;
			_sourceId = sourceId;
			_userId = userId;
			_localFilename = localFilename;
			_printerId = printerId;
			_creationDateTime = creationDateTime;
			_actualStartTime = actualStartTime;
			_endTime = endTime;
			_endStatus = endStatus;
			_errorCount = errorCount;
		}
	}
}
