/*
 * Keeps the ordered comment history of one hole, capped at MAX_COMMENTS_PER_HOLE entries of at
 * most MAX_CHARS_PER_COMMENT characters each. Incoming Cosmos comments are wrapped as
 * MultipleHoleComment and pass through AddComment. AddComment ignores known Ids, re-keys a
 * near-duplicate entry and otherwise enforces the caps. The list is written to XML as one list and
 * cloned deeply, item by item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Cosmos.Holes.Contracts.Get;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
	[XSerializable]
	public class MultipleHoleComments : IXmlSerializable, ICloneable
	{
		#region Constants
		public static int MAX_COMMENTS_PER_HOLE = 25;
		public static int MAX_CHARS_PER_COMMENT = 200;

		#endregion //Constants

		private readonly List<MultipleHoleComment> _Comments = new List<MultipleHoleComment>();

		public int Count => _Comments.Count;

		public void Clear()
		{
			_Comments.Clear();
		}

		/// <summary>
		/// Returns true when any incoming comment had an Id not yet held. This holds even if that
		/// comment's text was null and it was skipped, or if AddComment then rejected it for a cap.
		/// So true means new Ids were seen, not that entries were added.
		/// </summary>
		public bool MergeComments(IEnumerable<HoleComment> comments)
		{
			var changed = false;

			foreach (var comment in comments)
			{
				if (!_Comments.Any(x => x.Id == comment.Id))
				{
					changed = true;

					if (comment.Comment != null)
					{
						AddComment(new MultipleHoleComment(comment));
					}
				}
			}

			return changed;
		}

		public void AddComments(IEnumerable<HoleComment> comments)
		{
			foreach (var c in comments)
			{
				AddComment(new MultipleHoleComment(c));
			}
		}

		public void AddComments(HoleCommentArray comments)
		{
			foreach (var c in comments.Comments)
			{
				AddComment(new MultipleHoleComment(c));
			}
		}

		/// <summary>
		/// Checks run in order: exact Id match, then near-duplicate match, then the two caps. A
		/// full list can therefore still accept an Id it holds or re-key a duplicate. Returns false
		/// only when a cap rejects the comment.
		/// </summary>
		public bool AddComment(MultipleHoleComment comment)
		{
			//First we need to check if the comment already exists in our list
			//If it does then we should update the ID (if they exist)

			if (_Comments.Any(x => x.Id == comment.Id))
			{
				return true;
			}

			// A match needs identical text, an incoming task of Unknown and occurrence times less
			// than 5 seconds apart in UTC. For example, an entry at 10:00:00 and an incoming
			// Unknown-task copy at 10:00:03 differ by 3 s. The existing entry then takes the
			// incoming Id, and no second entry is added.
			var foundComment = _Comments.FirstOrDefault(x => x.Comment == comment.Comment && comment.Task == BlastIQCommentTask.Unknown &&
				Math.Abs(comment.TimeOccured.ToUniversalTime().Subtract(x.TimeOccured.ToUniversalTime()).TotalSeconds) < 5);

			// For the time being we will not allow comments to overwrite another comment as we can no longer tell
			// if no change has been made.

			if (foundComment != null)
			{
				foundComment.Id = comment.Id;
				return true;
			}

			if (_Comments.Count >= MAX_COMMENTS_PER_HOLE)
			{
				return false;
			}

			// Long text is rejected, not trimmed; callers who want it kept must shorten it first,
			// for instance with GetTrimmedComment.
			if (comment.Comment.Length > MAX_CHARS_PER_COMMENT)
			{
				return false;
			}

			_Comments.Add(comment);

			return true;
		}

		public void SetCommentSynced(Guid commentId)
		{
			var comment = _Comments.Where(x => x.Id == commentId).FirstOrDefault(); ;
			if (comment != null)
			{
				comment.SyncedWithCosmos = true;
			}
		}

		/// <summary>
		/// Returns the backing list itself, so the view reflects later additions and its items are
		/// the same mutable objects.
		/// </summary>
		public IReadOnlyCollection<MultipleHoleComment> AsReadOnlyCollection()
		{
			return _Comments;
		}

		public string LatestComment
		{
			get
			{
				// Uses the most recently appended entry, for example "Wet hole [Drill]", where the
				// task prints as its enum name.
				return _Comments.Count == 0 ? string.Empty : $"{_Comments[_Comments.Count - 1].Comment} [{_Comments[_Comments.Count - 1].Task}]";
			}
		}

		public bool HasHistory => _Comments.Count > 1;

		#region IXmlSerializable

		public XmlSchema GetSchema()
		{
			return null;
		}
		public void ReadXml(XmlReader reader)
		{
			var xReader = reader as XmlExtendedReader;
			xReader.ReadList("Comments", _Comments);
		}

		public void WriteXml(XmlWriter writer)
		{
			var xWriter = writer as XmlExtendedWriter;
			xWriter.WriteList("Comments", _Comments);
		}

		#endregion //IXmlSerializable

		#region ICloneable

		public object Clone()
		{
			var clone = new MultipleHoleComments(); ;
			clone.AssignData(this, AssignDataType.Clone);
			return clone;
		}

		public void AssignData(object anObj, AssignDataType assignType)
		{
			var src = anObj as MultipleHoleComments ?? throw new Exception("MultipleHoleComments.AssignData anObj is not a MultipleHoleComments");
			// Clears first so the result mirrors the source exactly, then clones each item so that
			// edits to one collection do not reach the other.
			_Comments.Clear();
			foreach (var item in src.AsReadOnlyCollection())
			{
				_Comments.Add((MultipleHoleComment)item.Clone());
			}
		}

		#endregion //ICloneable 
	}
}
