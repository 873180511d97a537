/*
 * Queue job entity in which each property reads and writes its own backing field. Id, CompanyId
 * and CreationDateTime can only be set by the constructor or an object initializer; the other
 * scalars stay settable. The constructor fills every field but leaves the Source and Printer
 * navigation properties unassigned.
 */
namespace Aura.Printing.Domain.Entities
{
	/// <summary>
	/// An instance of a print job object present in a printer queue.
	/// </summary>
	public class Job
	{
		private readonly Guid _id;
		private readonly Guid _companyId;
		private Guid? _printJobSourceId;
		private Guid? _userId;
		private string? _localFilename; // original norroZa filename
		private Guid _printerId;
		private readonly DateTime _creationDateTime;
		/// <summary>
		/// Nullable: a job can exist with no queue position.
		/// </summary>
		private int? _order;
		private DateTime? _actualStartTime;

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

		public virtual Guid? PrintJobSourceId
		{
			get => _printJobSourceId;
			set => _printJobSourceId = value;
		}

		/// <summary>
		/// The constructor does not assign this, so it stays null until set, even when
		/// PrintJobSourceId has a value.
		/// </summary>
		public virtual Source? Source { get; set; }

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

		public virtual int? Order
		{
			get => _order;
			set => _order = value;
		}

		public virtual DateTime? ActualStartTime
		{
			get => _actualStartTime;
			set => _actualStartTime = value;
		}

		/// <summary>
		/// The parameter order matches JobData's members, so a JobData can be passed across field
		/// by field in sequence.
		/// </summary>
		public Job(Guid id, Guid companyId, Guid? printJobSourceId, string localFilename, Guid printerId, Guid? userId, DateTime creationDateTime, int? order, DateTime? actualStartTime)
		{
			_id = id;
			_companyId = companyId;
			_printJobSourceId = printJobSourceId;
			_localFilename = localFilename;
			_printerId = printerId;
			_userId = userId;
			_creationDateTime = creationDateTime;
			_order = order;
			_actualStartTime = actualStartTime;
		}
	}
}
