/*
 * Root object of a BML document that holds either a Blast or a Query element plus an optional
 * version, and reads and writes itself through the LiquidTechnologies base class. Reading goes
 * through DeserialiseBML, which decompresses and upgrades the schema if needed, then through
 * DoDeserialisation, which uses either the built-in parser or a ManualDeserialiser. The manual
 * path's per-element events either replace parts of the current Blast or merge into it. After
 * reading, empty sections are pruned and counts recomputed. Writing refreshes counts and
 * compresses by default. The fields _context, _blastInfo and _isDeserialising carry state between
 * these calls and drive progress reporting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using LiquidTechnologies.Runtime.Net20;
using log4net;
using Galmevo.BMLLib;
using Galmevo.Common.IO;

namespace Galmevo.BML
{
	/// <summary>
	/// Declares "bml" as a Choice-group element, which is why Blast and Query below exclude each
	/// other.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Choice, XmlObjectBase.XmlElementType.Element, "bml", "http://www.galmevo.com/namespaces/bml", true, false)]
	public class Bml : XmlCommonBase
	{
		/// <summary>
		/// Child names this root hands to the base class; AssignParentToChild only recognises
		/// "Blast", so Query is never re-parented from here.
		/// </summary>
		private static readonly List<string> ChildNames = new List<string> {
			"Blast"
		};

		/// <summary>
		/// Version is optional: m_IsValidVersion records whether m_Version holds a real value, and
		/// the Version getter refuses to return it otherwise.
		/// </summary>
		protected bool m_IsValidVersion;
		protected BigInteger m_Version;
		/// <summary>
		/// m_Blast and m_Query form the choice; at most one is non-null after any setter, and
		/// _validElement names which one ("blast", "query" or "").
		/// </summary>
		protected BlastType m_Blast;
		protected QueryType m_Query;
		protected string _validElement;
		private XmlSerializationContext _context;
		/// <summary>
		/// True only while DoDeserialisation is running; the progress callbacks OnBlastholeAdded
		/// and OnFragmentAdded ignore calls when it is false.
		/// </summary>
		private bool _isDeserialising;
		private static readonly ILog _log = LogManager.GetLogger(typeof(Bml));
		/// <summary>
		/// Header info (hole and fragment totals, schema version) about the document being read;
		/// used as progress denominators and cleared to null after a successful deserialisation.
		/// </summary>
		private BlastInfo _blastInfo;
		/// <summary>
		/// One-based counters for holes and fragments merged during a manual read, reset to 0 at
		/// its start.
		/// </summary>
		private int _holeIndex;
		private int _fragIndex;

		/// <summary>
		/// Hides the base event; it is set up with an empty delegate so OnProgressChanged can raise
		/// it without a null check.
		/// </summary>
		public new event EventHandler<ProgressChangedEventArgs> ProgressChanged = delegate { };

		public Bml()
		{
			_elementName = "bml";
			Init();
		}

		public Bml(string elementName)
		{
			_elementName = elementName;
			Init();
		}

		/// <summary>
		/// Resets both choices and defaults Version to 2, so a freshly built Bml always reports a
		/// valid version.
		/// </summary>
		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			m_Version = 0;
			m_IsValidVersion = false;
			m_Blast = null;
			m_Query = null;
			_validElement = "";
			this.Version = 2;
		}

		/// <summary>
		/// Enforces the choice: both children are dropped before either setter stores its new
		/// value.
		/// </summary>
		protected void ClearChoice(string selectedElement)
		{
			m_Blast = null;
			m_Query = null;
			_validElement = selectedElement;
		}

		/// <summary>
		/// Deep-copies the version and both choice children through XmlObjectBase.Clone; event
		/// subscribers and deserialisation state are not carried over.
		/// </summary>
		public override object Clone()
		{
			Bml newObj = new Bml(_elementName);
			newObj.m_Version = m_Version;
			newObj.m_IsValidVersion = m_IsValidVersion;
			newObj.m_Blast = null;
			if (m_Blast != null) newObj.m_Blast = (BlastType)(m_Blast as XmlObjectBase).Clone();
			newObj.m_Query = null;
			if (m_Query != null) newObj.m_Query = (QueryType)(m_Query as XmlObjectBase).Clone();
			newObj._validElement = _validElement;
			return newObj;
		}

		protected override string TargetNamespace { get { return "http://www.galmevo.com/namespaces/bml"; } }

		[AttributeInfoPrimitive(@"version", "", "IsValidVersion", Conversions.ConversionType.type_integer, null, WhitespaceUtils.WhitespaceRule.Collapse, null, "", -1, -1, "", "", "", "", -1)]
		public BigInteger Version
		{
			get
			{
				// Reading an unset version throws instead of returning 0; check IsValidVersion
				// first, as WrapChildElement does.
				if (!m_IsValidVersion)
					throw new LtInvalidStateException("The Property version is not valid. Set versionValid = true");
				return m_Version;
			}

			set
			{
				m_IsValidVersion = true;
				m_Version = value;
				NotifyPropertyChanged("Version");
			}
		}

		public bool IsValidVersion
		{
			get { return m_IsValidVersion; }

			set
			{
				// On any change the value is first reset through Version = 0, which briefly sets
				// the flag to true, and only then is the flag set. Turning validity off therefore
				// leaves 0 stored and makes the getter throw, while turning it on yields Version
				// 0.
				if (value != m_IsValidVersion)
				{
					Version = 0;
					m_IsValidVersion = value;
				}
			}
		}

		[ElementInfoChoiceClsOpt("blast", "", XmlObjectBase.XmlElementType.Element, typeof(BlastType))]
		public BlastType Blast
		{
			get { return m_Blast; }

			set
			{
				// Example: assigning a BlastType clears Query and sets ChoiceSelectedElement to
				// "blast", whereas assigning null clears both and leaves "".
				ClearChoice(value == null ? "" : "blast");
				if (value == null)
				{
					m_Blast = null;
				}
				else
				{
					// Renames the child to "blast" so it serialises under that tag regardless of
					// the name it was built with.
					SetElementName(value, "blast");
					m_Blast = value;
				}

				NotifyPropertyChanged("Blast");
			}
		}

		[ElementInfoChoiceClsOpt("query", "", XmlObjectBase.XmlElementType.Element, typeof(QueryType))]
		public QueryType Query
		{
			get { return m_Query; }

			set
			{
				// Same choice rule as Blast: setting a query discards any Blast.
				ClearChoice(value == null ? "" : "query");
				if (value == null)
				{
					m_Query = null;
				}
				else
				{
					SetElementName(value, "query");
					m_Query = value;
				}

				NotifyPropertyChanged("Query");
			}
		}

		public string ChoiceSelectedElement { get { return _validElement; } }

		/// <summary>
		/// Returns the same namespace URI as TargetNamespace and the class attribute.
		/// </summary>
		public override string Namespace { get { return "http://www.galmevo.com/namespaces/bml"; } }

		public override XmlObjectBase GetBase()
		{
			return this;
		}

		internal void OnProgressChanged(double percentComplete, int maxValue, string message)
		{
			ProgressChanged(this, new ProgressChangedEventArgs(percentComplete, maxValue, message));
		}
		
		/// <summary>
		/// Builds a new root around a Blast, copying the version only if one is set; any other
		/// child type is rejected with ArgumentException.
		/// </summary>
		protected override XmlCommonBase WrapChildElement(XmlCommonBase child)
		{
			if (child == null) throw new ArgumentNullException("child");

			var newObj = new Bml();
			if (IsValidVersion)
            	newObj.Version = Version;

			if (child is BlastType)
				newObj.Blast = child as BlastType;
			else
				throw new ArgumentException("Cannot wrap a child element of type " + child.GetType().Name);
			return newObj;
		}

		protected override List<string> GetChildNames()
		{
			return ChildNames;
		}

		protected override void AssignParentToChild(string childName, bool recurse)
		{
			switch (childName)
			{
				case "Blast": if (m_Blast != null) m_Blast.SetParent(this, recurse); break;
			}
		}

		#region Serialisation/Deserialisation
		/// <summary>
		/// Defaults: the document is not treated as a fragment, and the shared BMLHelper context is
		/// used.
		/// </summary>
		public override void FromXmlFile(string fileName)
		{
			FromXmlFile(fileName, false, BMLHelper.SerializationContext);
		}

		/// <summary>
		/// Deserialises from the given fileName
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="isFragment">Set to true if the file is a fragment</param>
		public void FromXmlFile(string fileName, bool isFragment)
		{
			FromXmlFile(fileName, isFragment, BMLHelper.SerializationContext);
		}

		public override void FromXmlFile(string fileName, XmlSerializationContext context)
		{
			FromXmlFile(fileName, false, context);
		}

		/// <summary>
		/// After reading, the file may be overwritten: if DeserialiseBML reports a schema upgrade,
		/// the object is written back through ToXmlFile with its compressed defaults.
		/// </summary>
		public void FromXmlFile(string fileName, bool isFragment, XmlSerializationContext context)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException();

			_context = context;

			// gets info about this BML - required to recompress and save if deserialisation changes the contents of the BML
			_blastInfo = BMLHelper.GetBlastInfo(fileName, !isFragment);

			bool recompress;
			using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				recompress = DeserialiseBML(fs);
				fs.Close();
			}

			// The schema was upgraded, so this file's out of date, recompress & save.
			if (recompress)
				ToXmlFile(fileName);
		}

		public override void FromXmlStream(Stream stream)
		{
			FromXmlStream(stream, BMLHelper.SerializationContext);
		}

		/// <summary>
		/// Unlike the file overloads, this path neither presets _blastInfo nor rewrites anything
		/// after an upgrade; DoDeserialisation fetches the info from the stream itself.
		/// </summary>
		public override void FromXmlStream(Stream stream, XmlSerializationContext context)
		{
			_context = context;
			DeserialiseBML(stream);
		}

		/// <summary>
		/// Deserialises stream using manual deserialisation.
		/// Manual deserialisation is required when some of the elements are too large for serialising automatically.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="originalFile">Original file from which the stream was obtained. Used to cache BlastInfo</param>
		/// <param name="merge"></param>
		public void FromXmlStreamUsingManualDeserialisation(Stream stream, string originalFile, bool merge)
		{
			_context = BMLHelper.SerializationContext;

			// The cached info for the original file is tried first; if it is missing or
			// incomplete, it is read from the stream and cached under originalFile for the next
			// call.
			_blastInfo = BMLHelper.GetBlastInfo(originalFile, false);
            if (_blastInfo == null || !_blastInfo.IsComplete)
			{
				_blastInfo = BMLHelper.GetBlastInfo(stream);
				BMLHelper.CacheBlastInfo(_blastInfo, originalFile);
			}

			// Documents declaring a schema version above 2 are rejected before any element is
			// read; 2 is also the version Init assigns.
			if (_blastInfo.SchemaVersion.HasValue && _blastInfo.SchemaVersion.Value > 2)
				throw new NewerSchemaFoundException(_blastInfo.SchemaVersion.Value);

            DoDeserialisation(stream, true, merge);
		}

		public void MergeFromXmlFileUsingManualDeserialisation(string fileName)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException();

			Stream decompressedStream;
			bool isCompressed;
			using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				// Decompress reports whether the file was compressed; only then is the separate
				// decompressed stream closed afterwards, once the file stream is disposed.
				isCompressed = BMLHelper.Decompress(fs, out decompressedStream);
				FromXmlStreamUsingManualDeserialisation(decompressedStream, fileName, true);
			}

			if (isCompressed)
				BMLHelper.CloseDecompressedStream(decompressedStream);
		}

		public override void FromXml(string xmlIn)
		{
			FromXml(xmlIn, BMLHelper.SerializationContext);
		}

		/// <summary>
		/// The string is Base64-decoded before parsing, which matches ToXml's compressed output;
		/// the decoded bytes then go through the usual decompression and upgrade steps.
		/// </summary>
		public override void FromXml(string xmlIn, XmlSerializationContext context)
		{
			_context = context;
			// assume base64
			using (var stream = BMLHelper.DecodeBase64(xmlIn))
			{
				DeserialiseBML(stream);
			}
		}

		/// <summary>
		/// Does all the deserialisation required for an enire BML.
		/// Upgrades schema if required
		/// </summary>
		/// <param name="stream"></param>
		/// <returns>Whether the BML was upgraded. Upgraded BMLs must be recompressed and saved if we want them ot be permanently upgraded.</returns>
		private bool DeserialiseBML(Stream stream)
		{
			Stream memoryStream;
			// memoryStream is what all later steps read; if the input was compressed it is a
			// separate decompressed stream, which is why it is closed at the end only in that
			// case.
			var isCompressed = BMLHelper.Decompress(stream, out memoryStream);
			var upgradeSchema = false;

			// When an upgrade is needed, the upgraded copy is parsed instead, and the method
			// returns true so FromXmlFile rewrites the file.
			if (BMLHelper.IsSchemaUpgradeRequired(memoryStream))
			{
				using (var upgradedStream = BMLHelper.UpgradeToLatestSchema(memoryStream))
				{
					DoDeserialisation(upgradedStream, false);
					upgradedStream.Close();
				}
				upgradeSchema = true;
			}
			else
			{
				// stream could have been decompressed, so use memoryStream, not the passed in stream
				DoDeserialisation(memoryStream, false);
			}

			// caller knows we decompressed, so dispose it here
			if (isCompressed)
				BMLHelper.CloseDecompressedStream(memoryStream);

			return upgradeSchema;
		}

		private void DoDeserialisation(Stream stream, bool useManualDeserialisation)
		{
			DoDeserialisation(stream, useManualDeserialisation, false);
		}

		private void DoDeserialisation(Stream stream, bool useManualDeserialisation, bool merge)
		{
			// Reads the totals from the stream only if no caller has supplied them; the position
			// reset below then makes parsing start from the first byte whatever that read
			// consumed.
			if (_blastInfo == null) _blastInfo = BMLHelper.GetBlastInfo(stream);

			_isDeserialising = true;
			stream.Position = 0;
			try
			{
				if (useManualDeserialisation)
				{

					_holeIndex = 0;
					_fragIndex = 0;

					_log.Info("Deserialising BML manually");
					// The manual deserialiser raises ElementDeserialised for each element it
					// builds, and ManualDeserialiser_ElementDeserialised attaches each one to this
					// object as it arrives.
					var deserialiser = new ManualDeserialiser(stream, merge);
					deserialiser.ElementDeserialised += ManualDeserialiser_ElementDeserialised;
					deserialiser.Deserialise();
				}
				else
				{
					_log.Info("Deserialising BML using built-in method");
					base.FromXmlStream(stream, _context);
				}
			}
			catch (LtValidationException ex)
			{
				_isDeserialising = false;
				// Validation failures are rethrown as ValidationFailedException, except when the
				// innermost cause is OutOfMemoryException, which is rethrown as that type with the
				// original attached.
				var vex = new ValidationFailedException(ex);
				// Unfortunately when LT-XML runs out of memory it puts that exception in the Validation exception, so we will check it and throw a nice Out Of Memory exception
				// if that's what happened
				if (vex.InnermostException is OutOfMemoryException)
					throw new OutOfMemoryException("", ex);
				throw vex;
			}
			_isDeserialising = false;
			// Clearing the info here makes the next read fetch fresh totals. Pruning runs only
			// after a successful read, because an exception skips these lines.
			_blastInfo = null;
			DoPostDeserialisationChecks();
		}

		/// <summary>
		/// For each section, the non-merge branch stores the element directly, while the merge
		/// branch builds a copy of the current Blast holding only that section and passes it to
		/// SetBlastData. Merging therefore requires that a Blast was already read.
		/// </summary>
		private void ManualDeserialiser_ElementDeserialised(object sender, ElementDeserialisedEventArgs e)
		{
			switch (e.ElementName)
			{
				case "bml":
					if (e.Merge)
					{
						// nothing to merge in this element
					}
					else
					{
						var bml = (Bml)e.Element;
						// The root element only contributes its version, and only when one was
						// present.
						if (bml.IsValidVersion) this.Version = bml.Version;
					}
					break;
				case "blast":
					var blast = (BlastType)e.Element;
					if (e.Merge)
					{
						// A merged blast must pass IsCompatibleWith against the current one;
						// otherwise ArgumentException stops the merge.
						if (!this.Blast.IsCompatibleWith(blast)) throw new ArgumentException();

						this.Blast.SetBlastData(blast);
					}
					else
					{
						this.Blast = blast;
					}
					break;
				case "blastholes":
					if (e.Merge)
					{
						// something is different with this element, so we need to create a copy, without the child hole element & merge
						var b = this.Blast.CreateCopyOfBlast();
						b.Blastholes = (Blastholes)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Blastholes = (Blastholes)e.Element;
					}
					break;
				case "blasthole":
					var hole = (BlastholeType)e.Element;
					if (e.Merge)
					{
						if (!Blast.CanMergeLoadingDesign(hole))
						{
							// without removing the decks, this hole will merge back into the existing loading design hole (as it will think the decks are compatible)
							hole.Decks = null;
							Blast.Blastholes.AddHoleWithIncompatibleDecks(hole);
						}

						// Holes are numbered from 1, with the header total as the denominator (1
						// if unknown). Example: the third hole of 40 is passed as (hole, 3, 40).
						_holeIndex++;
						Blast.Blastholes.SetBlastData(hole, _holeIndex, _blastInfo.NumberOfBlastholes ?? 1);
					}
					else
					{
						Blast.Blastholes.BlastholesA.Add(hole);
					}
					break;
				case "dippingPath":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.DippingPath = (PathType)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.DippingPath = (PathType)e.Element;
					}
					break;
				case "loadingPath":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.LoadingPath = (PathType)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.LoadingPath = (PathType)e.Element;
					}
					break;
				case "monitorPoints":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.MonitorPoints = (MonitorPoints)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.MonitorPoints = (MonitorPoints)e.Element;
					}
					break;
				case "products":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Products = (Products)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Products = (Products)e.Element;
					}
					break;
				case "holeTypes":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.HoleTypes = (HoleTypes)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.HoleTypes = (HoleTypes)e.Element;
					}
					break;
				case "images":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Images = (ImagesType)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Images = (ImagesType)e.Element;
					}
					break;
				case "strata":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Strata = (Strata)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Strata = (Strata)e.Element;
					}
					break;
				case "layers":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Layers = (Layers)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Layers = (Layers)e.Element;
					}
					break;
				case "fragments":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Fragments = (Fragments)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Fragments = (Fragments)e.Element;
					}
					break;
				case "fragment":
					var fragment = (Fragment)e.Element;
					if (e.Merge)
					{
						// Fragments use the same one-based numbering: the first merged fragment is
						// passed as index 1 of NumberOfFragments, or of 1 if the header did not
						// give a count.
						_fragIndex++;
						Blast.AddFragmentID(fragment, _fragIndex, _blastInfo.NumberOfFragments ?? 1);
					}
					else
					{
						Blast.Fragments.FragmentsA.Add(fragment);
					}
					break;
                case "options":
                    if (e.Merge)
                    {
                        var b = this.Blast.CreateCopyOfBlast();
                        b.Options = (Options)e.Element;
                        this.Blast.SetBlastData(b);
                    }
                    else
                    {
                        this.Blast.Options = (Options)e.Element;
                    }
				    break;
				case "drills":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Drills = (Drills)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Drills = (Drills)e.Element;
					}
					break;
				case "information":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Information = (Information)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Information = (Information)e.Element;
					}
					break;
				case "baselines":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Baselines = (Baselines)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Baselines = (Baselines)e.Element;
					}
					break;
				case "materialTypes":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.MaterialTypes = (MaterialTypes)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.MaterialTypes = (MaterialTypes)e.Element;
					}
					break;
				case "rules":
					if (e.Merge)
					{
						var b = this.Blast.CreateCopyOfBlast();
						b.Rules = (Rules)e.Element;
						this.Blast.SetBlastData(b);
					}
					else
					{
						this.Blast.Rules = (Rules)e.Element;
					}
					break;
			}
		}

		/// <summary>
		/// Reports progress only during a read whose header gave a non-zero hole total. The
		/// percentage uses the holes already in the list, e.g. 50 of 200 gives 25.0.
		/// </summary>
		internal void OnBlastholeAdded(BlastholeType hole)
		{
			if (!_isDeserialising) return;
			if (_blastInfo == null) return;
			if (_blastInfo.NumberOfBlastholes == null) return;

			var count = _blastInfo.NumberOfBlastholes.Value;
			if (count == 0) return;

			var percentComplete = (100.0 / count) * m_Blast.Blastholes.BlastholesA.Count;
			// only include the blasthole's name if it's unique
			string message = hole.IsValidName ? hole.Name : null;

			OnProgressChanged(percentComplete, count, message);
		}

		/// <summary>
		/// i is the caller's position among count fragments, e.g. 30 of 120 gives 25.0; count 0 is
		/// ignored to avoid dividing by zero.
		/// </summary>
		internal void OnFragmentAdded(int i, int count)
		{
			if (!_isDeserialising) return;

			if (count == 0) return;
			var percentComplete = (100.0 / count) * i;

			OnProgressChanged(percentComplete, count, null);
		}

		/// <summary>
		/// Unlike the two callbacks above, this one reports even outside a read, and it uses the
		/// supplied index rather than the list length.
		/// </summary>
		internal void OnBlastholeMerged(BlastholeType hole, int i, int count)
		{
			if (count == 0) return;
			var percentComplete = (100.0 / count) * i;
			// only include the blasthole's name if it's unique
			string message = hole.IsValidName ? hole.Name : null;

			OnProgressChanged(percentComplete, count, message);
		}


		/// <summary>
		/// Runs only when a Blast exists. It drops empty optional sections, then recomputes the
		/// count attributes so they describe the pruned content.
		/// </summary>
		private void DoPostDeserialisationChecks()
		{
			if (m_Blast == null) return;

			RemoveDippingPathIfEmpty();
			RemoveLoadingPathIfEmpty();
			RemoveMonitorPointsIfEmpty();
			RemoveProductsIfEmpty();
			RemoveLayersIfEmpty();
			RemoveBlastholesIfEmpty();

			m_Blast.SetCountAttributes();
		}

		// Holes deserialised without any children are removed before they get into the file.
		private void RemoveBlastholesIfEmpty()
		{
			if (m_Blast.Blastholes == null) return;

			int index = 0;

			// Each pass restarts at the removed index because RemoveAt shifts later holes down.
			// Example: [A, empty, empty, B] removes index 1 twice, leaving [A, B].
			while (true)
			{
				int emptyPropIndex = -1;
				for (int i = index; i < m_Blast.Blastholes.BlastholesA.Count; i++)
				{
					if (!m_Blast.Blastholes.BlastholesA[i].HasChildren)
					{
						emptyPropIndex = i;
						break;
					}
				}

				if (emptyPropIndex == -1)
					break;

				m_Blast.Blastholes.BlastholesA.RemoveAt(emptyPropIndex);
				index = emptyPropIndex;
			}

			// A Blastholes container left with no holes is removed entirely rather than kept
			// empty.
			if (m_Blast.Blastholes.BlastholesA.Count == 0)
				m_Blast.Blastholes = null;
		}

		// Layers without entities are removed
		private void RemoveLayersIfEmpty()
		{
			// Same as blasholes... just remove layer if it's empty
			if (m_Blast.Layers == null) return;

			int index = 0;

			while (true)
			{
				int emptyPropIndex = -1;
				for (int i = index; i < m_Blast.Layers.LayersA.Count; i++)
				{
					// A layer counts as empty only when Entities is null; a layer whose entity
					// collection exists is kept.
					if (m_Blast.Layers.LayersA[i].Entities == null)
					{
						emptyPropIndex = i;
						break;
					}
				}

				if (emptyPropIndex == -1)
					break;

				m_Blast.Layers.LayersA.RemoveAt(emptyPropIndex);
				index = emptyPropIndex;
			}

			if (m_Blast.Layers.LayersA.Count == 0)
				m_Blast.Layers = null;
		}

		// Should never have a product blast with 0 products, so set Products to null
		private void RemoveProductsIfEmpty()
		{
			if (m_Blast.Products == null) return;

			if (m_Blast.Products.ProductsA.Count == 0)
				m_Blast.Products = null;
		}

		// Should never have monitor points with 0 monitor points in them, so set Monitorpoints to null
		private void RemoveMonitorPointsIfEmpty()
		{
			if (m_Blast.MonitorPoints == null) return;

			if (m_Blast.MonitorPoints.MonitorPointsA.Count == 0)
				m_Blast.MonitorPoints = null;
		}

		// Empty loading & dipping paths are not valid, so remove them
		private void RemoveLoadingPathIfEmpty()
		{
			if (m_Blast.LoadingPath == null) return;

			// A path is dropped when NextHoles is null or has no entries; RemoveDippingPathIfEmpty
			// below applies the same rule.
			if (m_Blast.LoadingPath.NextHoles == null || m_Blast.LoadingPath.NextHoles.Count == 0)
				m_Blast.LoadingPath = null;
		}

		private void RemoveDippingPathIfEmpty()
		{
			if (m_Blast.DippingPath == null) return;

			if (m_Blast.DippingPath.NextHoles == null || m_Blast.DippingPath.NextHoles.Count == 0)
				m_Blast.DippingPath = null;
		}
		#endregion

		#region Compressed Serialisation

		public override void ToXmlFile(string fileName)
		{
			ToXmlFile(fileName, true);
		}

		public void ToXmlFile(string fileName, bool useCompression)
		{
			ToXmlFile(fileName, true, Formatting.Indented, Encoding.UTF8, EOLType.LF, BMLHelper.SerializationContext, useCompression);
		}

		public override void ToXmlFile(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
		{
			ToXmlFile(fileName, includeDocHeader, formatting, encoding, eol, BMLHelper.SerializationContext, true);
		}

		public void ToXmlFile(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, bool useCompression)
		{
			ToXmlFile(fileName, includeDocHeader, formatting, encoding, eol, BMLHelper.SerializationContext, useCompression);
		}

		public override void ToXmlFile(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, XmlSerializationContext context)
		{
			ToXmlFile(fileName, includeDocHeader, formatting, encoding, eol, context, true);
		}

		/// <summary>
		/// Nothing is written when there is no Blast. The compressed branch serialises to a temp
		/// file and compresses it into a .bmz beside fileName. It then decompresses that archive
		/// once as a read-back check and finally records its BlastInfo in the cache.
		/// </summary>
		public void ToXmlFile(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, XmlSerializationContext context, bool useCompression)
		{
			if (this.Blast == null) return;
			_context = context;

			if (useCompression)
			{
				var tempFile = FileHelper.GetTempFileName();

				using (var fs = new FileStream(tempFile, FileMode.Create, FileAccess.ReadWrite))
				{
					DoSerialisation(fs, includeDocHeader, formatting, encoding, eol);
				}
				// Only the extension of fileName is replaced; the name itself is passed to
				// Compress, presumably as the entry name.
				var zipFile = Path.ChangeExtension(fileName, ".bmz");

				using (var decompressed = new FileStream(tempFile, FileMode.Open, FileAccess.Read))
				{
					using (var compressed = new FileStream(zipFile, FileMode.Create, FileAccess.ReadWrite))
					{
						BMLHelper.Compress(decompressed, compressed, fileName);
					}
				}
				Stream memoryStream = null;
				try
				{
					try
					{
						using (var fsZip = new FileStream(zipFile, FileMode.Open, FileAccess.ReadWrite))
						{
							BMLHelper.Decompress(fsZip, out memoryStream);
						}
					}
					catch (Rebex.IO.Compression.ZipException ex)
					{
						// On a failed read-back, the unreadable .bmz is deleted before the
						// exception is rethrown, so no broken archive is left behind.
						_log.Error(string.Format("Could not decompress {0}: {1}", zipFile, ex.ProblemType), ex);
						
						// if the compresison failed, emove the zip file 
						// otherwise consumers often have futher problems down the stream 
						if (File.Exists(zipFile))
						{	
							File.Delete(zipFile);
						}
						throw;
					}
				}
				finally
				{
					BMLHelper.CloseDecompressedStream(memoryStream);
					// The temp file is deleted whether or not the read-back succeeded.
					File.Delete(tempFile);
				}
                BlastInfoCache.SetInfo(this, zipFile);
			}
			else
			{
				// Uncompressed output always gets a .bml extension, whatever extension the caller
				// gave.
				fileName = Path.ChangeExtension(fileName, ".bml");
				DoSerialisation(fileName, includeDocHeader, formatting, encoding, eol);
			}
		}

		/// <summary>
		/// Like every DoSerialisation overload, it refreshes the count attributes first and
		/// converts LtValidationException the same way DoDeserialisation does.
		/// </summary>
		private void DoSerialisation(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
		{
			DoPreSerialisationChecks();
			
			try
			{
				base.ToXmlFile(fileName, includeDocHeader, formatting, encoding, eol, _context);
			}
			catch (LtValidationException ex)
			{
				var vex = new ValidationFailedException(ex);
				if (vex.InnermostException is OutOfMemoryException)
                    throw new OutOfMemoryException("", ex);
                throw vex;
			}
		}

		public override Stream ToXmlStream()
		{
			return ToXmlStream(true);
		}


		public Stream ToXmlStream(bool useCompression)
		{
			return ToXmlStream(true, Formatting.Indented, Encoding.UTF8, EOLType.LF, BMLHelper.SerializationContext, useCompression);
		}
		public override Stream ToXmlStream(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
		{
			return ToXmlStream(includeDocHeader, formatting, encoding, eol, BMLHelper.SerializationContext, true);
		}

		public Stream ToXmlStream(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, bool useCompression)
		{
			return ToXmlStream(includeDocHeader, formatting, encoding, eol, BMLHelper.SerializationContext, useCompression);
		}

		public override Stream ToXmlStream(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, XmlSerializationContext context)
		{
			return ToXmlStream(includeDocHeader, formatting, encoding, eol, context, true);
		}

		/// <summary>
		/// A compressed result is produced only when a Blast exists; with no Blast, the plain XML
		/// stream is returned even if compression was requested.
		/// </summary>
		public Stream ToXmlStream(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, XmlSerializationContext context, bool useCompression)
		{
			_context = context;

			if (useCompression)
			{
				if (Blast == null)
				{
					return DoSerialisation(includeDocHeader, formatting, encoding, eol);
				}
				else
				{
					Stream outputStream;
					// The XML is first written to a MemoryStream with 4096 bytes of initial
					// capacity, and Compress returns a new stream that the caller owns.
					using (var decompressedStream = new MemoryStream(4096))
					{
						DoSerialisation(decompressedStream, includeDocHeader, formatting, encoding, eol);

						outputStream = BMLHelper.Compress(decompressedStream);
					}
					return outputStream;
				}
			}
			else
			{
				return DoSerialisation(includeDocHeader, formatting, encoding, eol);
			}
		}

		private Stream DoSerialisation(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
		{
			DoPreSerialisationChecks();
			try
			{
				return base.ToXmlStream(includeDocHeader, formatting, encoding, eol, _context);
			}
			catch (LtValidationException ex)
			{
				var vex = new ValidationFailedException(ex);
				if (vex.InnermostException is OutOfMemoryException)
                    throw new OutOfMemoryException("", ex);
                throw vex;
			}
		}

		public override void ToXmlStream(Stream stream, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
		{
			ToXmlStream(stream, includeDocHeader, formatting, encoding, eol, BMLHelper.SerializationContext, true);
		}

		public void ToXmlStream(Stream stream, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, bool useCompression)
		{
			ToXmlStream(stream, includeDocHeader, formatting, encoding, eol, BMLHelper.SerializationContext, useCompression);
		}

		public override void ToXmlStream(Stream stream, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, XmlSerializationContext context)
		{
			ToXmlStream(stream, includeDocHeader, formatting, encoding, eol, context, true);
		}

		public void ToXmlStream(Stream stream, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol, XmlSerializationContext context, bool useCompression)
		{
			_context = context;

			if (useCompression && Blast != null)
			{
				using (var decompressedStream = new MemoryStream(4096))
				{
					DoSerialisation(decompressedStream, includeDocHeader, formatting, encoding, eol);
					// When writing to a caller's stream, the Blast's Guid is passed to Compress
					// where the file path passes the file name.
					BMLHelper.Compress(decompressedStream, stream, Blast.Guid);
				}
			}
			else
			{
				DoSerialisation(stream, includeDocHeader, formatting, encoding, eol);
			}	
		}

		private void DoSerialisation(Stream stream, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
		{
			DoPreSerialisationChecks();
			try
			{
				base.ToXmlStream(stream, includeDocHeader, formatting, encoding, eol, _context);
			}
			catch (LtValidationException ex)
			{
				var vex = new ValidationFailedException(ex);
				if (vex.InnermostException is OutOfMemoryException)
                    throw new OutOfMemoryException("", ex);
                throw vex;
			}
		}

		public override string ToXml()
		{
			return ToXml(true);
		}

		public string ToXml(bool useCompression)
		{
			return ToXml(true, Formatting.Indented, EOLType.LF, BMLHelper.SerializationContext, useCompression);
		}

		public override string ToXml(bool includeDocHeader, Formatting formatting, EOLType eol)
		{
			return ToXml(includeDocHeader, formatting, eol, BMLHelper.SerializationContext, true);
		}

		public string ToXml(bool includeDocHeader, Formatting formatting, EOLType eol, bool useCompression)
		{
			return ToXml(includeDocHeader, formatting, eol, BMLHelper.SerializationContext, useCompression);
		}

		public override string ToXml(bool includeDocHeader, Formatting formatting, EOLType eol, XmlSerializationContext context)
		{
			return ToXml(includeDocHeader, formatting, eol, context, true);
		}

		public string ToXml(bool includeDocHeader, Formatting formatting, EOLType eol, XmlSerializationContext context, bool useCompression)
		{
			_context = context;
			// The compressed text form is the compressed stream encoded as Base64, which FromXml
			// reverses. Without a Blast, or with compression off, plain XML text is returned.
			if (useCompression && Blast != null)
			{
				// This overload always compresses, with UTF-8 encoding.
				using (var outputStream = ToXmlStream(includeDocHeader, formatting, Encoding.UTF8, eol, _context))
				{
					return BMLHelper.EncodeBase64(outputStream);
				}
			}
			else
			{
				return DoSerialisation(includeDocHeader, formatting, eol);
			}
		}

		private string DoSerialisation(bool includeDocHeader, Formatting formatting, EOLType eol)
		{
			DoPreSerialisationChecks();
			try
			{
				return base.ToXml(includeDocHeader, formatting, eol, _context);
			}
			catch (LtValidationException ex)
			{
				var vex = new ValidationFailedException(ex);
				if (vex.InnermostException is OutOfMemoryException)
					throw new OutOfMemoryException("", ex);
				throw vex;
			}
		}

		// do nothing if _blast is null, we don't want to scew up the file
		private void DoPreSerialisationChecks()
		{
			if (m_Blast != null)
				m_Blast.SetCountAttributes();
		}

		#endregion
	}
}
