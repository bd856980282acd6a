/*
 * Holds one hole comment as plain fields. An instance is built either empty, for XML reading or
 * cloning, or from a Cosmos HoleComment contract, whose task is mapped through
 * FromCosmosHoleCommentTask while ToCosmosHoleCommentTask maps the other way. ReadXml and WriteXml
 * move every field through the extended XML reader and writer under fixed element names. Clone
 * builds a blank instance and fills it through AssignData. The owning MultipleHoleComments
 * collection supplies the length cap that the trimming helpers use.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using global::Cosmos.Holes.Contracts.Get;
using static QuateLio.UndoManager;


namespace Galmevo.SPCommon.Classes
{
	[XSerializable]
	public class MultipleHoleComment : IXmlSerializable, ICloneable
	{
		#region Fields

		private Guid _Id;
		private Guid _SiteId;
		private Guid _PlanId;
		private Guid _HoleId;
		private string _Comment;
		private BlastIQCommentTask _Task;
		private string _UserName;
		private Guid _DeviceId;
		private string _DeviceName;
		private string _EquipmentName;
		private DateTime _TimeOccured;
		private DateTime _TimeReceived;
		private bool _IsDeleted;
		private bool _SyncedWithCosmos;

		#endregion //Fields

		#region Properties

		public Guid Id
		{
			get => _Id;
			set => _Id = value;
		}

		public Guid SiteId
		{
			get => _SiteId;
			set => _SiteId = value;
		}

		public Guid PlanId
		{
			get => _PlanId;
			set => _PlanId = value;
		}

		public Guid HoleId
		{
			get => _HoleId;
			set => _HoleId = value;
		}

		public string Comment
		{
			get => _Comment;
			set => _Comment = value;
		}

		public BlastIQCommentTask Task
		{
			get => _Task;
			set => _Task = value;
		}

		public string UserName
		{
			get => _UserName;
			set => _UserName = value;
		}

		public Guid DeviceId
		{
			get => _DeviceId;
			set => _DeviceId = value;
		}

		public string DeviceName
		{
			get => _DeviceName;
			set => _DeviceName = value;
		}

		public string EquipmentName
		{
			get => _EquipmentName;
			set => _EquipmentName = value;
		}

		public DateTime TimeOccured
		{
			get => _TimeOccured;
			set => _TimeOccured = value;
		}

		public DateTime TimeReceived
		{
			get => _TimeReceived;
			set => _TimeReceived = value;
		}

		public bool IsDeleted
		{
			get => _IsDeleted;
			set => _IsDeleted = value;
		}

		public bool SyncedWithCosmos
		{
			get => _SyncedWithCosmos;
			set => _SyncedWithCosmos = value;
		}

		#endregion //Properties

		#region Constructors

		public MultipleHoleComment()
		{
			// Empty Body
		}

		/// <summary>
		/// Copies the contract field by field. A record built this way starts with SyncedWithCosmos
		/// true, while one built with the parameterless constructor starts false.
		/// </summary>
		public MultipleHoleComment(HoleComment c)
		{
			_Id = c.Id;
			_SiteId = c.SiteId;
			_PlanId = c.PlanId;
			_HoleId = c.HoleId;
			_Comment = c.Comment;
			// Task is nullable on the contract, so a missing task first becomes the Cosmos enum's
			// default value and is then mapped like any other value.
			_Task = FromCosmosHoleCommentTask(c.Task.GetValueOrDefault());
			_UserName = c.UserName;
			_DeviceId = c.DeviceId;
			_DeviceName = c.DeviceName;
			_EquipmentName = c.EquipmentName;
			_TimeOccured = c.TimeOccurred;
			_TimeReceived = c.TimeReceived;
			_IsDeleted = c.IsDeleted;
			_SyncedWithCosmos = true;
		}

		#endregion //Constructors

		#region Conversion

		/// <summary>
		/// Maps the Cosmos task enum onto the local one case by case. The default label shares its
		/// branch with Unknown, so any value without its own case becomes Unknown.
		/// </summary>
		public static BlastIQCommentTask FromCosmosHoleCommentTask(global::Cosmos.Holes.Contracts.HoleCommentTask task)
		{
			switch (task)
			{
				case global::Cosmos.Holes.Contracts.HoleCommentTask.Design: return BlastIQCommentTask.Design;
				case global::Cosmos.Holes.Contracts.HoleCommentTask.Drill: return BlastIQCommentTask.Drill;
				case global::Cosmos.Holes.Contracts.HoleCommentTask.Load: return BlastIQCommentTask.Load;
				case global::Cosmos.Holes.Contracts.HoleCommentTask.Measure: return BlastIQCommentTask.Measure;
				default:
				case global::Cosmos.Holes.Contracts.HoleCommentTask.Unknown: return BlastIQCommentTask.Unknown;
			}
		}

		/// <summary>
		/// Inverse of FromCosmosHoleCommentTask, with the same fallback to Unknown. The two
		/// switches must list the same cases, or a task will not survive a round trip.
		/// </summary>
		public static global::Cosmos.Holes.Contracts.HoleCommentTask ToCosmosHoleCommentTask(BlastIQCommentTask task)
		{
			switch (task)
			{
				case BlastIQCommentTask.Design: return global::Cosmos.Holes.Contracts.HoleCommentTask.Design;
				case BlastIQCommentTask.Drill: return global::Cosmos.Holes.Contracts.HoleCommentTask.Drill;
				case BlastIQCommentTask.Load: return global::Cosmos.Holes.Contracts.HoleCommentTask.Load;
				case BlastIQCommentTask.Measure: return global::Cosmos.Holes.Contracts.HoleCommentTask.Measure;
				default:
				case BlastIQCommentTask.Unknown: return global::Cosmos.Holes.Contracts.HoleCommentTask.Unknown;
			}
		}

		/// <summary>
		/// Cuts text to the first MAX_CHARS_PER_COMMENT (200) characters: a 250-character comment
		/// returns characters 0 to 199, and a 200-character one is returned as is. The input must
		/// be non-null, since Length is read first.
		/// </summary>
		public static string GetTrimmedComment(string comment)
		{
			return comment.Length <= MultipleHoleComments.MAX_CHARS_PER_COMMENT ? comment : comment.Substring(0, MultipleHoleComments.MAX_CHARS_PER_COMMENT);
		}

		/// <summary>
		/// Same truncation as GetTrimmedComment, applied to this record's own text; reading it
		/// while Comment is null throws.
		/// </summary>
		public string TrimmedComment => _Comment.Length <= MultipleHoleComments.MAX_CHARS_PER_COMMENT ? _Comment : _Comment.Substring(0, MultipleHoleComments.MAX_CHARS_PER_COMMENT);

		#endregion //Conversion

		#region IXmlSerializable

		public XmlSchema GetSchema() { return null; }
		/// <summary>
		/// Element names must match those WriteXml uses, including "Username" for UserName and
		/// "TimeOccured". Renaming a key on one side only stops existing data from reading back
		/// into that field.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			var xReader = reader as XmlExtendedReader;

			_Id = xReader.ReadGuid("Id");
			_SiteId = xReader.ReadGuid("SiteId");
			_PlanId = xReader.ReadGuid("PlanId");
			_HoleId = xReader.ReadGuid("HoleId");
			_Comment = xReader.ReadString("Comment", _Comment);
			// ReadEnum returns an object, so the result is cast back to the local task enum.
			_Task = (BlastIQCommentTask)(xReader.ReadEnum("Task", typeof(BlastIQCommentTask)));
			_UserName = xReader.ReadString("Username", _UserName);
			_DeviceId = xReader.ReadGuid("DeviceId");
			_DeviceName = xReader.ReadString("DeviceName", _DeviceName);
			_EquipmentName = xReader.ReadString("EquipmentName", _EquipmentName);
			_TimeOccured = xReader.ReadDateTime("TimeOccured", _TimeOccured);
			_TimeReceived = xReader.ReadDateTime("TimeReceived", _TimeReceived);
			_IsDeleted = xReader.ReadBool("IsDeleted", _IsDeleted);
			_SyncedWithCosmos = xReader.ReadBool("SyncedWithCosmos", _SyncedWithCosmos);
		}

		public void WriteXml(XmlWriter writer)
		{
			var xWriter = writer as XmlExtendedWriter;

			xWriter.WriteValue("Id", _Id);
			xWriter.WriteValue("SiteId", _SiteId);
			xWriter.WriteValue("PlanId", _PlanId);
			xWriter.WriteValue("HoleId", _HoleId);
			xWriter.WriteValue("Comment", _Comment);
			xWriter.WriteValue("Task", _Task);
			xWriter.WriteValue("Username", _UserName);
			xWriter.WriteValue("DeviceId", _DeviceId);
			xWriter.WriteValue("DeviceName", _DeviceName);
			xWriter.WriteValue("EquipmentName", _EquipmentName);
			xWriter.WriteValue("TimeOccured", _TimeOccured);
			xWriter.WriteValue("TimeReceived", _TimeReceived);
			xWriter.WriteValue("IsDeleted", _IsDeleted);
			xWriter.WriteValue("SyncedWithCosmos", _SyncedWithCosmos);
		}
		#endregion  //IXmlSerializable

		#region ICloneable

		/// <summary>
		/// The clone shares no mutable state with the source, because every field is a value type
		/// or an immutable string.
		/// </summary>
		public object Clone()
		{
			var clone = new MultipleHoleComment();
			clone.AssignData(this, AssignDataType.Clone);
			return clone;
		}

		public void AssignData(object anObj, AssignDataType assignType)
		{
			// A null argument also fails the as cast, so it raises the same exception as an
			// argument of the wrong type.
			var src = anObj as MultipleHoleComment ?? throw new Exception("MultipleHoleComment.AssignData anObj is not a MultipleHoleComment");

			_Id = src._Id;
			_SiteId = src._SiteId;
			_PlanId = src._PlanId;
			_HoleId = src._HoleId;
			_Comment = src._Comment;
			_Task = src._Task;
			_UserName = src._UserName;
			_DeviceId = src._DeviceId;
			_DeviceName = src._DeviceName;
			_EquipmentName = src._EquipmentName;
			_TimeOccured = src._TimeOccured;
			_TimeReceived = src._TimeReceived;
			_IsDeleted = src._IsDeleted;
			_SyncedWithCosmos = src._SyncedWithCosmos;
		}

		#endregion //ICloneable
	}
}
