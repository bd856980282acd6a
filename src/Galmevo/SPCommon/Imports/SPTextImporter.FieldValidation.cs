/*
 * Checks a parsed text row, one row at a time, before its values are used. Each method reads cells
 * from a string array through _Parser by field type and usually checks _Parser.Format.HasField
 * first, so columns missing from the file format are skipped. A failed check adds a message,
 * formatted with the line number and usually the field or hole ID, to the shared _Errors list and
 * returns false. Deck checks walk the design decks, then the actual decks, by index through
 * DeckField, and resolve product names through _Lookup and _Project.Resources.
 */
using System;
using System.Globalization;
using Galmevo.SPCommon.Imports.Text;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Imports
{
	public partial class SPTextImporter
	{
		#region Validation methods

		bool IsRedrillOf(string[] row, out string parentHoleID)
		{
			// The out value is set first so that every early false return leaves it null.
			parentHoleID = null;

			if (!_Parser.Format.HasField(SPTextImporterFieldType.RedrillOf))
				return false;

			string sParentID = _Parser.Cell(row, SPTextImporterFieldType.RedrillOf);

			// Only null and "" count as no parent here, so a whitespace-only cell such as " "
			// returns true with " " as the parent ID.
			if (String.IsNullOrEmpty(sParentID))
				return false;

			
			parentHoleID = sParentID;
			return true;						  
		}

		// returns default value if cell is blank
		private bool BooleanFromRow(string[] row, SPTextImporterFieldType fieldType, bool defaultValue)
		{
			if (!_Parser.Format.HasField(fieldType))
				return defaultValue;

			string sCell = _Parser.Cell(row, fieldType);

			if (String.IsNullOrEmpty(sCell))
				return defaultValue;

			// True tokens are matched after trimming, with letters compared in upper case: " yes "
			// and "x" give true, and so does "1".
			if (sCell.ToUpper().Trim() == "YES" || sCell.ToUpper().Trim() == "X" || sCell.Trim() == "1" || sCell.ToUpper().Trim() == "Y" || sCell.ToUpper().Trim() == "TRUE")
				return true;

			return false;
		}
		// returns null if cell is blank
		private bool? BooleanFromRow(string[] row, SPTextImporterFieldType fieldType)
		{
			if (!_Parser.Format.HasField(fieldType))
				return null;

			string sCell = _Parser.Cell(row, fieldType);

			if (String.IsNullOrEmpty(sCell))
				return null;

			if (sCell.ToUpper().Trim() == "YES" || sCell.ToUpper().Trim() == "X" || sCell.Trim() == "1" || sCell.ToUpper().Trim() == "Y" || sCell.ToUpper().Trim() == "TRUE")
				return true;

			// False tokens mirror the true list except that there is no one-letter alternative to
			// "X", so "x" is true but there is no matching false mark.
			if (sCell.ToUpper().Trim() == "NO" || sCell.Trim() == "0" || sCell.ToUpper().Trim() == "N" || sCell.ToUpper().Trim() == "FALSE")
				return false;

			return null;
		}

		/// <summary>
		/// ValidateDoubleFields uses this to reject zero as well as negative values for the listed
		/// diameter fields, so "0" or "-2" in Diameter fails the row.
		/// </summary>
		bool FieldMustBeGreaterThanZero(SPTextImporterFieldType field)
		{
			switch (field)
			{
				case SPTextImporterFieldType.Diameter:
				case SPTextImporterFieldType.DrilledDiameter:
				case SPTextImporterFieldType.MeasuredDiameter:
					return true;
			}

			return false;
		}

		bool FieldMustBePositive(SPTextImporterFieldType field)
		{
			return false;
		}

		/// <summary>
		/// Consulted by ValidateDoubleFields only when a cell is null or blank. A listed field may
		/// be left blank, and any field not listed here makes a blank numeric cell an error.
		/// </summary>
		bool FieldCanBeEmpty(SPTextImporterFieldType field)
		{
			switch (field)
			{
				case SPTextImporterFieldType.Length:
				case SPTextImporterFieldType.X:
				case SPTextImporterFieldType.Y:
				case SPTextImporterFieldType.Z:
				case SPTextImporterFieldType.ToeX:
				case SPTextImporterFieldType.ToeY:
				case SPTextImporterFieldType.ToeZ:
				case SPTextImporterFieldType.Diameter:
				case SPTextImporterFieldType.DesignLength:
				case SPTextImporterFieldType.Angle:
				case SPTextImporterFieldType.Bearing:

				case SPTextImporterFieldType.WetSides:
				case SPTextImporterFieldType.DepthToWetSides:

				case SPTextImporterFieldType.AmountOfWater:
				case SPTextImporterFieldType.DepthToWater:

				// Drilling info (drilling report tab)
				case SPTextImporterFieldType.DrilledAngle:
				case SPTextImporterFieldType.DrilledBearing:
				case SPTextImporterFieldType.DrilledDiameter:
				case SPTextImporterFieldType.MeasuredDiameter:
				case SPTextImporterFieldType.Temperature:
				case SPTextImporterFieldType.Subdrill:
				case SPTextImporterFieldType.GradeRL:
				case SPTextImporterFieldType.DrilledLength:

				// Design deck fields
				case SPTextImporterFieldType.DesignDeckLength1:
				case SPTextImporterFieldType.DesignDeckLength2:
				case SPTextImporterFieldType.DesignDeckLength3:
				case SPTextImporterFieldType.DesignDeckLength4:
				case SPTextImporterFieldType.DesignDeckLength5:
				case SPTextImporterFieldType.DesignDeckLength6:
				case SPTextImporterFieldType.DesignDeckLength7:
				case SPTextImporterFieldType.DesignDeckLength8:
				case SPTextImporterFieldType.DesignDeckLength9:
				case SPTextImporterFieldType.DesignDeckLength10:
				case SPTextImporterFieldType.DesignDeckLength11:
				case SPTextImporterFieldType.DesignDeckLength12:
				case SPTextImporterFieldType.DesignDeckQty1:
				case SPTextImporterFieldType.DesignDeckQty2:
				case SPTextImporterFieldType.DesignDeckQty3:
				case SPTextImporterFieldType.DesignDeckQty4:
				case SPTextImporterFieldType.DesignDeckQty5:
				case SPTextImporterFieldType.DesignDeckQty6:
				case SPTextImporterFieldType.DesignDeckQty7:
				case SPTextImporterFieldType.DesignDeckQty8:
				case SPTextImporterFieldType.DesignDeckQty9:
				case SPTextImporterFieldType.DesignDeckQty10:
				case SPTextImporterFieldType.DesignDeckQty11:
				case SPTextImporterFieldType.DesignDeckQty12:
				case SPTextImporterFieldType.DesignDeckWeight1:
				case SPTextImporterFieldType.DesignDeckWeight2:
				case SPTextImporterFieldType.DesignDeckWeight3:
				case SPTextImporterFieldType.DesignDeckWeight4:
				case SPTextImporterFieldType.DesignDeckWeight5:
				case SPTextImporterFieldType.DesignDeckWeight6:
				case SPTextImporterFieldType.DesignDeckWeight7:
				case SPTextImporterFieldType.DesignDeckWeight8:
				case SPTextImporterFieldType.DesignDeckWeight9:
				case SPTextImporterFieldType.DesignDeckWeight10:
				case SPTextImporterFieldType.DesignDeckWeight11:
				case SPTextImporterFieldType.DesignDeckWeight12:
				// Actual deck fields
				case SPTextImporterFieldType.ActualBackfillProduct:
				case SPTextImporterFieldType.ActualBackfillLength:
				case SPTextImporterFieldType.ActualBackfillHorizon:
				case SPTextImporterFieldType.ActualBackfillComment:
				case SPTextImporterFieldType.ActualDeckLength1:
				case SPTextImporterFieldType.ActualDeckLength2:
				case SPTextImporterFieldType.ActualDeckLength3:
				case SPTextImporterFieldType.ActualDeckLength4:
				case SPTextImporterFieldType.ActualDeckLength5:
				case SPTextImporterFieldType.ActualDeckLength6:
				case SPTextImporterFieldType.ActualDeckLength7:
				case SPTextImporterFieldType.ActualDeckLength8:
				case SPTextImporterFieldType.ActualDeckLength9:
				case SPTextImporterFieldType.ActualDeckLength10:
				case SPTextImporterFieldType.ActualDeckLength11:
				case SPTextImporterFieldType.ActualDeckLength12:
				case SPTextImporterFieldType.ActualDeckHorizon1:
				case SPTextImporterFieldType.ActualDeckHorizon2:
				case SPTextImporterFieldType.ActualDeckHorizon3:
				case SPTextImporterFieldType.ActualDeckHorizon4:
				case SPTextImporterFieldType.ActualDeckHorizon5:
				case SPTextImporterFieldType.ActualDeckHorizon6:
				case SPTextImporterFieldType.ActualDeckHorizon7:
				case SPTextImporterFieldType.ActualDeckHorizon8:
				case SPTextImporterFieldType.ActualDeckHorizon9:
				case SPTextImporterFieldType.ActualDeckHorizon10:
				case SPTextImporterFieldType.ActualDeckHorizon11:
				case SPTextImporterFieldType.ActualDeckHorizon12:
				case SPTextImporterFieldType.ActualDeckQty1:
				case SPTextImporterFieldType.ActualDeckQty2:
				case SPTextImporterFieldType.ActualDeckQty3:
				case SPTextImporterFieldType.ActualDeckQty4:
				case SPTextImporterFieldType.ActualDeckQty5:
				case SPTextImporterFieldType.ActualDeckQty6:
				case SPTextImporterFieldType.ActualDeckQty7:
				case SPTextImporterFieldType.ActualDeckQty8:
				case SPTextImporterFieldType.ActualDeckQty9:
				case SPTextImporterFieldType.ActualDeckQty10:
				case SPTextImporterFieldType.ActualDeckQty11:
				case SPTextImporterFieldType.ActualDeckQty12:
				case SPTextImporterFieldType.ActualDeckWeight1:
				case SPTextImporterFieldType.ActualDeckWeight2:
				case SPTextImporterFieldType.ActualDeckWeight3:
				case SPTextImporterFieldType.ActualDeckWeight4:
				case SPTextImporterFieldType.ActualDeckWeight5:
				case SPTextImporterFieldType.ActualDeckWeight6:
				case SPTextImporterFieldType.ActualDeckWeight7:
				case SPTextImporterFieldType.ActualDeckWeight8:
				case SPTextImporterFieldType.ActualDeckWeight9:
				case SPTextImporterFieldType.ActualDeckWeight10:
				case SPTextImporterFieldType.ActualDeckWeight11:
				case SPTextImporterFieldType.ActualDeckWeight12:
				// Intercept A-X
				case SPTextImporterFieldType.InterceptA:
				case SPTextImporterFieldType.InterceptB:
				case SPTextImporterFieldType.InterceptC:
				case SPTextImporterFieldType.InterceptD:
				case SPTextImporterFieldType.InterceptE:
				case SPTextImporterFieldType.InterceptF:
				case SPTextImporterFieldType.InterceptG:
				case SPTextImporterFieldType.InterceptH:
				case SPTextImporterFieldType.InterceptI:
				case SPTextImporterFieldType.InterceptJ:
				case SPTextImporterFieldType.InterceptK:
				case SPTextImporterFieldType.InterceptL:
				case SPTextImporterFieldType.InterceptM:
				case SPTextImporterFieldType.InterceptN:
				case SPTextImporterFieldType.InterceptO:
				case SPTextImporterFieldType.InterceptP:
				case SPTextImporterFieldType.InterceptQ:
				case SPTextImporterFieldType.InterceptR:
				case SPTextImporterFieldType.InterceptS:
				case SPTextImporterFieldType.InterceptT:
				case SPTextImporterFieldType.InterceptU:
				case SPTextImporterFieldType.InterceptV:
				case SPTextImporterFieldType.InterceptW:
				case SPTextImporterFieldType.InterceptX:
				case SPTextImporterFieldType.DrilledCollarX:
				case SPTextImporterFieldType.DrilledCollarY:
				case SPTextImporterFieldType.DrilledCollarZ:
				case SPTextImporterFieldType.DrilledToeX:
				case SPTextImporterFieldType.DrilledToeY:
				case SPTextImporterFieldType.DrilledToeZ:
				case SPTextImporterFieldType.IsRedrilled:
				case SPTextImporterFieldType.RedrillOf:
				case SPTextImporterFieldType.NotDrilled:
				case SPTextImporterFieldType.Abandoned:

					return true;
			}

			return false;
		}

		// Validates that certain fields are NOT empty, otherwise a field with that name is added to the error list
		private bool ValidateNotEmptyFields(int lineNumber, string[] row, SPTextImporterFieldType[] fields)
		{
			foreach (SPTextImporterFieldType field in fields)
			{
				string s = _Parser.Cell(row, field);

				if ((s == null) || (s.Trim() == ""))
				{
					// The message gets the cell text itself, which is null or whitespace at this
					// point.
					_Errors.Add(String.Format(StrResources.stImportInvalidField, lineNumber, field, s));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Design-deck problems are all collected, because that loop never breaks. In the
		/// actual-deck loop, each error ends that loop, so at most one actual-deck error is
		/// reported. The result is false if any error was added.
		/// </summary>
		private bool ValidateDeckingData(int lineNumber, string[] row)
		{
			bool bRow = true;

			int iNumDesignDecks = GetNumDesignDecks();

			// The hole ID is read only to label messages. It is not validated here.
			string sHoleID = _Parser.Cell(row, SPTextImporterFieldType.ID);
			
			if (iNumDesignDecks > 0)
			{
				for (int i = 0; i < iNumDesignDecks; i++)
				{
					if (string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckProduct1, i))))
					{
						// A blank product on a later design deck is silently skipped, and none of
						// that deck's length, weight or quantity cells are checked.
						if (i <= 0) // only a missing first product is an error
						{
							_Errors.Add(String.Format(StrResources.stValidateDecking1, lineNumber, sHoleID, i + 1 ));
							bRow = false;
						}
					}
					else if (_Lookup.GetLookup(_Parser.Cell(row,DeckField(SPTextImporterFieldType.DesignDeckProduct1,i))) == null)
					{
						// The product text is present but _Lookup gives null for it, so it cannot
						// be mapped to a project resource.
						_Errors.Add(String.Format(StrResources.stValidateDecking2, lineNumber, sHoleID, i + 1));
						bRow = false;
					}
					else
					{
						if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DesignDeckLength1, i)))
						{
							string sLengthIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckLength1, i));

							// Blank, or below 0.1 after LocalParse and UnitsMgr.ConvertExternal to
							// length, is an error. For example, a converted 0.05 fails and 0.1
							// passes.
							if (string.IsNullOrWhiteSpace(sLengthIn) || UnitsMgr.ConvertExternal(LocalParse(sLengthIn), UnitType.Length) < 0.1)
							{
								_Errors.Add(String.Format(StrResources.stValidateDecking3, lineNumber, sHoleID, i + 1));
								bRow = false;
							}
						}

						ExplResource er = _Project.Resources.GetResource(_Lookup.GetLookup(_Parser.Cell(row,DeckField(SPTextImporterFieldType.DesignDeckProduct1,i)))) as ExplResource;
						// Stemming or air products skip the weight and quantity checks below,
						// because only the length check applies to them.
						bool bMechanicalStemming = er.Stemming || er.IsAir();

						if (!bMechanicalStemming)
						{
							if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DesignDeckWeight1, i)))
							{
								string sMassIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckWeight1, i));

								if (string.IsNullOrWhiteSpace(sMassIn) || UnitsMgr.ConvertExternal(LocalParse(sMassIn), UnitType.ProductWeight) < 0.1)
								{
									_Errors.Add(String.Format(StrResources.stValidateDecking4, lineNumber, sHoleID, i + 1));
									bRow = false;
								}
							}
							// Quantity is checked only when the format has neither a weight nor a
							// length column for this deck, which leaves quantity as the only
							// amount given. It must parse to at least 1, so "0.5" fails.
							if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DesignDeckQty1, i)) && !_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DesignDeckWeight1, i)) && !_Parser.Format.HasField(DeckField(SPTextImporterFieldType.DesignDeckLength1, i)))
							{
								string sQtyIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.DesignDeckQty1, i));

								if (string.IsNullOrWhiteSpace(sQtyIn) || LocalParse(sQtyIn) < 1)
								{
									_Errors.Add(String.Format(StrResources.stValidateDecking5, lineNumber, sHoleID, i + 1));
									bRow = false;
								}
							}
						}

					}
				}
			}

			// Actual decks use stricter ordering: they must be contiguous from the first deck, and
			// the first blank product ends the list.
			int iNumActualDecks = GetNumActualDecks();

			if (iNumActualDecks > 0)
			{
				for (int i = 0; i < iNumActualDecks; i++)
				{
					if (string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, i))))
					{
						// A blank product after the first deck marks the end of the filled decks.
						// The scan below then looks for any product, length, weight, horizon or
						// quantity data in a later deck. For example, with 3 decks, a blank deck 2
						// and deck 3 length "5", the error names deck 2 and conflicting deck 3.
						if (i > 0)
						{
							// make sure no other decks declared ahead of this index
							bool bRowDataPresent = false;
							int iConflictRow = 0;
							for (int j = i + 1; j < iNumActualDecks; j++)
							{
								
								if (!string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, j)))
									|| (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckLength1, j)) && !string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1, j))))
									|| (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckWeight1, j)) && !string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckWeight1, j))))
									|| (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckHorizon1, j)) && !string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, j))))
									|| (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckQty1, j)) && !string.IsNullOrWhiteSpace(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckQty1, j)))))
								{
									bRowDataPresent = true;
									// The conflicting deck is stored 1-based for the message, and
									// only the first such deck is reported.
									iConflictRow = j + 1;
									break;
								}

							}

							if (bRowDataPresent)
							{
								_Errors.Add(String.Format(StrResources.stValidateDecking6, lineNumber, sHoleID, i + 1, iConflictRow));
								bRow = false;
							}
							// The loop ends here whether or not a conflict was found, so decks
							// after the first blank are never validated one by one.
							break;
						}
						else
						{
							// With no first-deck product, the row has no actual decking to
							// validate, so one error is added and the loop stops.
							_Errors.Add(string.Format(StrResources.stValidateDecking7, lineNumber, sHoleID, i + 1));
							bRow = false;
							break;
						}
					}
					else if (_Lookup.GetLookup(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, i))) == null)
					{
						_Errors.Add(String.Format(StrResources.stValidateDecking8, lineNumber, sHoleID, i + 1));
						bRow = false;
						break;
					}
					else
					{
						ExplResource er = _Project.Resources.GetResource( 
							_Lookup.GetLookup(_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckProduct1, i)))) as ExplResource;

						// For a packaged product, the error fires only when the quantity, horizon
						// and length cells are all null. Any one of them being non-null satisfies
						// this check.
						if ((er.Packaged) && (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckQty1, i)) == null) && (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i)) == null) && (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1,i))==null))
						{
							_Errors.Add(String.Format(StrResources.stValidateDecking13, lineNumber, sHoleID, i + 1));
							bRow = false;
							break;
						}

						// A stemming product needs a horizon or a length cell. Quantity alone does
						// not count for it.
						if ((er.Stemming) && (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i)) == null) && (_Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1, i)) == null))
						{
							_Errors.Add(String.Format(StrResources.stValidateDecking15, lineNumber, sHoleID, i + 1));
							bRow = false;
							break;
						}

						// Each column that exists in the format is then checked in turn. The first
						// failure adds one error and breaks, so later fields and later decks go
						// unchecked.
						if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckLength1, i)))
						{
							string sLengthIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckLength1, i));

							if (string.IsNullOrWhiteSpace(sLengthIn) || UnitsMgr.ConvertExternal(LocalParse(sLengthIn), UnitType.Length) < 0.1)
							{
								_Errors.Add(String.Format(StrResources.stValidateDecking9, lineNumber, sHoleID, i + 1));
								bRow = false;
								break;
							}
						}

						if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckWeight1, i)))
						{
							string sMassIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckWeight1, i));

							if (string.IsNullOrWhiteSpace(sMassIn) || UnitsMgr.ConvertExternal(LocalParse(sMassIn), UnitType.ProductWeight) < 0.1)
							{
								_Errors.Add(String.Format(StrResources.stValidateDecking10, lineNumber, sHoleID, i + 1));
								bRow = false;
								break;
							}
						}
						if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckQty1, i)))
						{
							string sQtyIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckQty1, i));

							if (string.IsNullOrWhiteSpace(sQtyIn) || LocalParse(sQtyIn) < 1)
							{
								_Errors.Add(String.Format(StrResources.stValidateDecking11, lineNumber, sHoleID, i + 1));
								bRow = false;
								break;
							}
						}
						if (_Parser.Format.HasField(DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i)))
						{
							string sHorizonIn = _Parser.Cell(row, DeckField(SPTextImporterFieldType.ActualDeckHorizon1, i));

							// A blank horizon is always an error. The 0.1 minimum is waived when
							// IsLastDeck reports deck i as the last, given iNumActualDecks - 1 as
							// the highest index, so the final deck may carry a horizon of 0.
							if (string.IsNullOrWhiteSpace(sHorizonIn) || (!IsLastDeck(i, row, iNumActualDecks - 1) && UnitsMgr.ConvertExternal(LocalParse(sHorizonIn), UnitType.Length) < 0.1))
							{
								_Errors.Add(String.Format(StrResources.stValidateDecking12, lineNumber, sHoleID, i + 1));
								bRow = false;
								break;
							}
						}
					}
				}
			}

			return bRow;
		}

		/// <summary>
		/// Validates each listed numeric field whose column exists and stops at the first bad one.
		/// A blank cell passes only if FieldCanBeEmpty allows it. Otherwise the text is converted
		/// to invariant form and parsed, then checked by sign.
		/// </summary>
		private bool ValidateDoubleFields(int lineNumber, string[] row, SPTextImporterFieldType[] fields)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;

			foreach (SPTextImporterFieldType field in fields)
			{

				if (_Parser.Format.HasField(field))
				{
					string s = _Parser.Cell(row, field);

					if ((s == null) || (s.Trim() == ""))
					{

						if (FieldCanBeEmpty(field) == false)
						{
							_Errors.Add(String.Format(StrResources.stImportInvalidFieldDouble, lineNumber, field, s));
							return false;
						}
					}
					else
					{
						// Grouping characters are removed before the decimal separator is
						// replaced. With grouping "." and decimal ",", "1.234,5" becomes "1234,5"
						// and then "1234.5", which parses to 1234.5. In the other order, the new
						// "." would be stripped. The empty check is needed because String.Replace
						// throws on an empty old value.
						if (_GroupingChar != "")
						{
							s = s.Replace(_GroupingChar, "");
						}
						if (_DecimalPlace != ".")
						{
							s = s.Replace(_DecimalPlace, ".");
						}

						double value;

						// NumberStyles.Float allows a sign, an exponent and surrounding spaces but
						// no thousands separators, so any grouping left in the text makes parsing
						// fail. The message shows the text after it was rewritten, not the raw
						// cell.
						if (!double.TryParse(s, NumberStyles.Float, ci, out value))
						{
							_Errors.Add(String.Format(StrResources.stImportInvalidFieldDouble, lineNumber, field, s));
							return false;
						}
						
						if ((value < 0) && FieldMustBePositive(field))
						{
							_Errors.Add(String.Format(StrResources.stImportNegativeField, lineNumber, field));
							return false;
						}
						// Uses <= so that an exact 0 is rejected for the diameter fields. For
						// example, "0" in MeasuredDiameter gives the stImportFieldLessThanOne
						// error.
						if ((value <= 0) && FieldMustBeGreaterThanZero(field))
						{
							_Errors.Add(String.Format(StrResources.stImportFieldLessThanOne, lineNumber, field));
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// A null cell passes, but an empty string does not: bool.TryParse rejects "", and "" is
		/// neither wet nor dry. Accepted text is "true" or "false" in any case, or "wet" or "dry"
		/// in any case.
		/// </summary>
		private bool ValidateWetDryField(int lineNumber, string[] row, SPTextImporterFieldType field)
		{
			if (_Parser.Format.HasField(field))
			{
				string s = _Parser.Cell(row, field);

				// need to do another check for strings "wet" and "dry" as they convert to false and true respectively. 
				if (s != null && !bool.TryParse(s, out var _) && !string.Equals(s, "dry", StringComparison.OrdinalIgnoreCase)
					&& !string.Equals(s, "wet", StringComparison.OrdinalIgnoreCase))
				{
					_Errors.Add(String.Format(StrResources.stImportInvalidField, lineNumber, field, s));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The date is parsed with the current culture's rules, so the same text can pass or fail
		/// depending on the machine's settings. As with the wet/dry check, only a null cell skips
		/// the test, and "" is rejected.
		/// </summary>
		private bool ValidateDateField(int lineNumber, string[] row, SPTextImporterFieldType field)
		{
			if (_Parser.Format.HasField(field))
			{
				string s = _Parser.Cell(row, field);

				if (s != null && !DateTime.TryParse(s, out var _))
				{
					_Errors.Add(String.Format(StrResources.stImportInvalidField, lineNumber, field, s));
					return false;
				}

			}
			return true;
		}
		#endregion
	}

}
