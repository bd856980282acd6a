/*
 * Converts hole loading rules between three forms: Cosmos HoleRule objects made of property
 * triggers plus an action, HoleLoadingRule objects whose HoleLoading holds decks and loading
 * tables, and GUI rules (HoleLoadingRule2) built from schemes, alternates and range tables. On
 * import, rules are filtered by action name, their triggers are parsed back into rule tests, and
 * the action becomes either a plain deck list or a deck list plus one loading table. On export, a
 * HoleLoadingRule becomes a range-based action when its first table is non-trivial, and a single
 * fixed design otherwise; GUI rules always become range-based actions. Deck order flips between
 * the forms: exporters walk decks from the highest index down, and GetLoadingTables reverses each
 * record back. The class holds no state, so calls can run in any order.
 */
using Cosmos.HoleLogic.DesignAdjustments;
using Cosmos.HoleLogic.DesignAdjustments.Actions;
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Rules;

namespace Cosmos.XApi
{
    public static class HoleRuleDto
    {
        /// <summary>
        /// Only rules that pass ValidRuleToImport are kept. Each kept rule's triggers go through
        /// the dictionary overload of GetTriggers, which throws ArgumentException on an unknown
        /// property or test name. GetHoleLoading returns null for any action that is neither of the
        /// two handled types.
        /// </summary>
        public static List<HoleLoadingRule> GetShotplusRulesFromCosmos(List<HoleRule> cosRules, Dictionary<string, int> spHoleTypes,
            Dictionary<string, int> spMaterialTypes, Func<Guid?,Guid?,BaseResource> getProduct)
        {
            return cosRules
                    .Where(x => ValidRuleToImport(x.Action.Name))
                    .Select(x => new HoleLoadingRule(x.Name, GetTriggers(x.Trigger, spHoleTypes, spMaterialTypes), GetHoleLoading(x.Action, getProduct)))
                    .ToList();
        }

        private static bool ValidRuleToImport(string actionName)
        {
            // Matches the action name exactly, so a name in any other case is dropped.
            return actionName == "HoleLengthChangeDesign" || actionName == "ChangeDesign";
        }

        /// <summary>
        /// FromCosmosTable yields null for an empty list, and that null is filtered out, so the
        /// result holds zero or one table.
        /// </summary>
        public static List<HoleLoadingTable> GetShotplusTablesFromCosmos(List<ChangeDesignRange> cosTables)
        {
            return new List<HoleLoadingTable> { FromCosmosTable(cosTables) }
                .Where(x => x != null)
                .ToList();
        }

        /// <summary>
        /// Turns only the first loading table into ranges of consecutive hole lengths. Each table
        /// row pairs a hole length (SegmentLength) with per-deck lengths. The output is an optional
        /// lead-in range up to the first row, one range per adjacent pair of rows, and a last range
        /// from the final row to 100. Deck lengths run linearly from a range's start values to its
        /// end values. Returns null when the loading has no tables.
        /// </summary>
        public static List<ChangeDesignRange> GetCosmosTablesFromShotplus(HoleLoading loading)
        {
            if (loading.LoadingTables.Count == 0) return null;

            loading.CheckTableDecks();

            var cosTables = new List<ChangeDesignRange>();
            var decks = new List<ChangeDesignRangeDeck>();
            double endDepth;

            var tableInx = 0;
            var table = loading.LoadingTables[tableInx];

            // A lead-in range is added only when the first row's hole length exceeds 0.2. It
            // starts at the summed length of the fixed decks, the shortest hole that still fits
            // them. Variable decks grow from 0 to the row's value, and fixed decks keep their
            // value. Example: a first row at 10 with fixed deck0 at 2 and variable deck1 at 8
            // gives range 2..10, with deck1 going 0→8 and deck0 staying at 2→2.
            if (table[0].SegmentLength > 0.2)
            {
                var firstTableRow = table[0];
                decks = new List<ChangeDesignRangeDeck>();
                var fixedLoadingLength = 0d;

                // Walks from the highest deck index down, so the highest deck comes first in
                // Decks. Row columns beyond the loading's deck count are skipped.
                for (var deckInx = firstTableRow.NumDecks - 1; deckInx >= 0; deckInx--)
                {
                    if (deckInx >= loading.NumDecks) continue;
                    var variableDeck = loading.Decks[deckInx].Variable;

                    if (!variableDeck)
                        fixedLoadingLength += firstTableRow[deckInx];

                    if (deckInx < loading.NumDecks)
                        decks.Add(new ChangeDesignRangeDeck
                        {
                            ProductId = loading.Decks[deckInx].Explosive?.CosmosID ?? Guid.Empty,
                            StartDeckLength = variableDeck ? 0 : (decimal)firstTableRow[deckInx],
                            EndDeckLength = (decimal)firstTableRow[deckInx],
                        });
                }

                cosTables.Add(new ChangeDesignRange
                {
                    StartLength = (decimal) fixedLoadingLength,
                    EndLength = (decimal) firstTableRow.SegmentLength,
                    Decks = decks.ToArray()
                });
            }

            // Later ranges chain from the first row's length even when no lead-in range was added.
            var startDepth = table[0].SegmentLength;
            // Each later row closes a range that began at the previous row's length. Every deck
            // starts at its length in the previous row and ends at its length in this row.
            // Example: rows at 10 and 15 with deck1 at 8 and 13 give range 10..15, with deck1
            // going 8→13.
            for (var tableRow = 1; tableRow < table.NumRecords; tableRow++)
            {
                var tableRecord = table[tableRow];
                endDepth = tableRecord.SegmentLength;
                decks = new List<ChangeDesignRangeDeck>();

                for (var deckInx = tableRecord.NumDecks - 1; deckInx >= 0; deckInx--)
                {
                    if (deckInx < loading.NumDecks)
                        decks.Add(new ChangeDesignRangeDeck
                        {
                            ProductId = loading.Decks[deckInx].Explosive?.CosmosID ?? Guid.Empty,
                            StartDeckLength = tableRow == 0 ? 0 : (decimal)table[tableRow - 1][deckInx],
                            EndDeckLength = (decimal)table[tableRow][deckInx]
                        });
                }

                cosTables.Add(new ChangeDesignRange
                {
                    StartLength = (decimal) startDepth,
                    EndLength = (decimal) endDepth,
                    Decks = decks.ToArray()
                });

                startDepth = endDepth;
            }

            // The last range is open-ended, running from the final row's length to 100. Fixed
            // decks keep their last-row length, and each variable deck stretches to 100 minus the
            // summed fixed length. Example: a last row at 15 with fixed deck0 at 2 and variable
            // deck1 at 13 gives range 15..100, with deck1 going 13→98 and deck0 staying at 2→2.
            var lastRow = table[table.NumRecords - 1];
            endDepth = 100;
            // Sums only fixed decks that exist in the loading. This total is what variable decks
            // give up from the end depth.
            var fixedLength = 0d;

            for (var deckInx = lastRow.NumDecks - 1; deckInx >= 0; deckInx--)
            {
                if (deckInx < loading.NumDecks && !loading.Decks[deckInx].Variable)
                    fixedLength += lastRow[deckInx];
            }

            decks = new List<ChangeDesignRangeDeck>();
            for (var deckInx = lastRow.NumDecks - 1; deckInx >= 0; deckInx--)
            {
                if (deckInx >= loading.NumDecks) continue;
                var variableDeck = loading.Decks[deckInx].Variable;

                if (deckInx < loading.NumDecks)
                    decks.Add(new ChangeDesignRangeDeck
                    {
                        ProductId = loading.Decks[deckInx].Explosive?.CosmosID ?? Guid.Empty,
                        StartDeckLength = (decimal)lastRow[deckInx],
                        EndDeckLength = variableDeck ? (decimal)(endDepth - fixedLength) : (decimal)lastRow[deckInx]
                    });
            }

            cosTables.Add(new ChangeDesignRange
            {
                StartLength = (decimal)startDepth,
                EndLength = (decimal) endDepth,
                Decks = decks.ToArray()
            });

            return cosTables;
        }

        /// <summary>
        /// Returns null unless the rule has a first scheme with exactly one alternate. Each range
        /// table in that alternate adds one range per adjacent pair of DeckVariations, spanning the
        /// earlier depth to the later one. Deck end lengths come from the later variation. Start
        /// lengths come from the earlier variation, except in a table's first pair, where they come
        /// from AdjustLengthUsingVariable.
        /// </summary>
        public static List<ChangeDesignRange> GetCosmosTablesFromGuiRule(HoleLoadingRule2 rule)
        {
            if (rule == null || rule.Schemes.Count == 0 || rule.Schemes[0].Alternates.Count != 1) return null;

            var cosTables = new List<ChangeDesignRange>();
            var loadingScheme = rule.Schemes[0];
            var serviceLoadingAlternative = loadingScheme.Alternates[0];

            var startTableDepth = 0d;
            var isFirstPassofTables = true;
            foreach(var serviceLoadingRangeTable in serviceLoadingAlternative.Ranges)
            {
                for (var rangeInx = 1; rangeInx < serviceLoadingRangeTable.DeckVariations.Count; rangeInx++)
                {
                    var changeDesignRange = new ChangeDesignRange
                    {
                        StartLength = (decimal)serviceLoadingRangeTable.DeckVariations[rangeInx - 1].Depth,
                        EndLength = (decimal)serviceLoadingRangeTable.DeckVariations[rangeInx].Depth,
                    };

                    if (isFirstPassofTables)
                        isFirstPassofTables = false;

                    var changeDesignDecks = new List<ChangeDesignRangeDeck>();
                    // Receives startTableDepth, which is 0 for the first table and afterwards the
                    // EndDepth of the last table that produced a range. Its result is used only
                    // when rangeInx is 1.
                    var aabRowDepths = serviceLoadingRangeTable.AdjustLengthUsingVariable(serviceLoadingRangeTable.Loading, startTableDepth);
                    // Decks are added from the highest index down, matching the order
                    // GetCosmosTablesFromShotplus uses. The same index i reads the adjusted
                    // depths, the variation lengths and the deck's product.
                    for (var i = serviceLoadingRangeTable.Loading.Decks.Count - 1; i >= 0; i--)
                    {
                        changeDesignDecks.Add(new ChangeDesignRangeDeck
                        {
                            StartDeckLength = rangeInx == 1 ? (decimal)aabRowDepths[i] : (decimal)serviceLoadingRangeTable.DeckVariations[rangeInx-1].DeckLengths[i],
                            EndDeckLength = (decimal)serviceLoadingRangeTable.DeckVariations[rangeInx].DeckLengths[i],
                            ProductId = serviceLoadingRangeTable.Loading.Decks[i].Explosive?.CosmosID ?? Guid.Empty
                        });
                    }
                    // Updated after every pair, so the next table's first pair is adjusted from
                    // this table's end depth.
                    startTableDepth = serviceLoadingRangeTable.EndDepth;

                    changeDesignRange.Decks = changeDesignDecks.ToArray();
                    cosTables.Add(changeDesignRange);
                }
            }

            return cosTables;
        }

        /// <summary>
        /// Expects at least one scheme with at least one alternate, since both are indexed
        /// directly. A rule fails when any deck in any range uses a packaged explosive, when the
        /// wet product is packaged, when MWD is in use, or when a minimum or maximum temperature is
        /// set.
        /// </summary>
        public static bool IsValidToExport(HoleLoadingRule2 rule, bool usesMWD)
        {
            var loadingScheme = rule.Schemes[0];
            var serviceLoadingAlternative = loadingScheme.Alternates[0];
            
            // check for packaged explosives at decks
            if (serviceLoadingAlternative.Ranges.SelectMany(x => x.Loading.Decks).Any(x => x.Explosive?.Packaged ?? false) ||
                                     (rule.WetProduct?.Packaged ?? false) ||
                                     usesMWD || 
                                     rule.MinTemperature.HasValue || rule.MaxTemperature.HasValue)
                return false;

            return true;
        }


        /// <summary>
        /// Name comes from the description, and triggers come from the list overload of
        /// GetTriggers. A range-based action is used only when a first loading table exists and
        /// reports non-trivial tables, because GetCosmosTablesFromShotplus returns null without
        /// tables. Otherwise the decks become one fixed design.
        /// </summary>
        public static HoleRule FromSPRule(HoleLoadingRule rule, List<string> spHoleTypes, List<string> spMaterialTypes)
        {
            var cosRule = new HoleRule
            {
                Name = rule.Description,
                Trigger = GetTriggers(rule.Conditions, spHoleTypes, spMaterialTypes)
            };

            cosRule.Action = rule.Loading.LoadingTables.Count > 0 && rule.Loading.LoadingTables[0].HasNonTrivialTables()
                ? (IHoleAction) GetHoleLengthChangeDesignAction(rule.Loading)
                : GetHoleAction(rule.Loading);
            return cosRule;
        }

        /// <summary>
        /// Builds each trigger from the rule's fields through AddCondition, then builds the action
        /// from the rule's range tables. The first scheme must have exactly one alternate, because
        /// GetCosmosTablesFromGuiRule returns null otherwise and ToArray is called on its result.
        /// </summary>
        public static HoleRule FromGuiRule(HoleLoadingRule2 rule, List<string> spHoleTypes,List<string> spMaterialTypes,
            double waterTolerance, bool evaluateRuleOnWetStateTolerance, bool enableWetSidesLoading)
        {
            var cosRule = new HoleRule();

            var triggers = new List<HolePropertyValueTrigger>();

            // Maps the data value and operator to their Cosmos names. The value text is converted
            // with the hole and material type name lists, and a flag is set only for a
            // material-type not-equal test.
            void AddCondition(RuleDataValue property, RelationalOperator test, string value) {
                triggers.Add(new HolePropertyValueTrigger
                {
                    Property = property.ToHoleProperty().ToString(),
                    Test = test.ToString(),
                    Value = property.ToValueString(value, spHoleTypes, spMaterialTypes,
                        property == RuleDataValue.MaterialType && test == RelationalOperator.NotEqualTo)
                });
            }

            // A minimum diameter on its own becomes an equality test. Otherwise each bound that is
            // set is added, forming the half-open range [min, max). Invariant culture keeps '.' as
            // the decimal separator whatever the machine locale.
            if (rule.MinDiameter.HasValue && !rule.MaxDiameter.HasValue)
            {
                AddCondition(RuleDataValue.HoleDiameter, RelationalOperator.EqualTo, rule.MinDiameter.Value.ToString("F4", CultureInfo.InvariantCulture));
            }
            else
            {
                if (rule.MinDiameter.HasValue)
                    AddCondition(RuleDataValue.HoleDiameter, RelationalOperator.GreaterThanOrEqualTo, rule.MinDiameter.Value.ToString("F4", CultureInfo.InvariantCulture));

                if (rule.MaxDiameter.HasValue)
                    AddCondition(RuleDataValue.HoleDiameter, RelationalOperator.LessThan, rule.MaxDiameter.Value.ToString("F4", CultureInfo.InvariantCulture));
            }

            if (rule.MinTemperature.HasValue) AddCondition(RuleDataValue.Temperature, RelationalOperator.GreaterThanOrEqualTo, rule.MinTemperature.Value.ToString("F2", CultureInfo.InvariantCulture));
            if (rule.MaxTemperature.HasValue) AddCondition(RuleDataValue.Temperature, RelationalOperator.LessThan, rule.MaxTemperature.Value.ToString("F2", CultureInfo.InvariantCulture));
            // A value of 999 adds no condition for material type or hole type.
            if (rule.MaterialType != 999) AddCondition(RuleDataValue.MaterialType, RelationalOperator.EqualTo, rule.MaterialType.ToString());
            if (rule.HoleType != 999) AddCondition(RuleDataValue.HoleType, RelationalOperator.EqualTo, rule.HoleType.ToString());

            // Without tolerance evaluation, water state 1 tests water level below the tolerance
            // and state 0 tests it at or above the tolerance; any other value adds nothing. With
            // tolerance evaluation, state 0 maps to IsWet true and any other state except 999 maps
            // to IsWet false.
            if (!evaluateRuleOnWetStateTolerance)
            {
                if (rule.WaterState != 999)
                {
                    if (rule.WaterState == 1)
                    {
                        AddCondition(RuleDataValue.WaterLevelMetres, RelationalOperator.LessThan, waterTolerance.ToString("F2", CultureInfo.InvariantCulture));
                    }
                    else if (rule.WaterState == 0)
                    {
                        AddCondition(RuleDataValue.WaterLevelMetres, RelationalOperator.GreaterThanOrEqualTo, waterTolerance.ToString("F2", CultureInfo.InvariantCulture));
                    }
                }
            }
            else
            {
                if (rule.WaterState != 999)
                {
                    if (rule.WaterState == 0)
                    {
                        AddCondition(RuleDataValue.IsWet,
                            RelationalOperator.EqualTo, "true");
                    }
                    else
                    {
                        AddCondition(RuleDataValue.IsWet,
                            RelationalOperator.EqualTo, "false");
                    }
                }
            }

            // Hole length must fall in [max(0, MinHeight), Height) of the first scheme. A negative
            // MinHeight is clamped to 0.
            AddCondition(RuleDataValue.HoleLength, RelationalOperator.GreaterThanOrEqualTo, Math.Max(0, rule.Schemes[0].MinHeight).ToString("F2", CultureInfo.InvariantCulture));
            AddCondition(RuleDataValue.HoleLength, RelationalOperator.LessThan, rule.Schemes[0].Height.ToString("F2", CultureInfo.InvariantCulture));

            cosRule.Name = rule.RuleName;
            cosRule.Trigger = triggers.ToArray();

            cosRule.Action = new HoleLengthChangeDesignHoleAction { Ranges = GetCosmosTablesFromGuiRule(rule).ToArray() };
            // Wet sides are attached only when the water state is 1, the rule asks for them, and
            // the caller enables them. This needs WetProduct to be set with a CosmosID value,
            // because .Value is read.
            if (rule.WaterState == 1 && rule.UseWetSideLoading && enableWetSidesLoading)
            {
                ((HoleLengthChangeDesignHoleAction)cosRule.Action).WetSides = new WetSides { 
                    DryBuffer = (decimal)rule.DryBufferDistance, ProductId = rule.WetProduct.CosmosID.Value 
                };
            }

            return cosRule;
        }

        /// <summary>
        /// Builds the same rule as FromSPRule with the same action choice, using fully qualified
        /// type names.
        /// </summary>
        public static Cosmos.HoleLogic.DesignAdjustments.HoleRule FromSPInitiationRule(Galmevo.CommonDesign.Classes.HoleLoadingRule rule, List<string> spHoleTypes, List<string> spMaterialTypes)
        {
            var cosRule = new Cosmos.HoleLogic.DesignAdjustments.HoleRule
            {
                Name = rule.Description,
                Trigger = GetTriggers(rule.Conditions, spHoleTypes, spMaterialTypes)
            };

            cosRule.Action = rule.Loading.LoadingTables.Count > 0 && rule.Loading.LoadingTables[0].HasNonTrivialTables()
                ? (IHoleAction) GetHoleLengthChangeDesignAction(rule.Loading)
                : GetHoleAction(rule.Loading);
            return cosRule;
        }

        /// <summary>
        /// Decks are sorted by DeckInx from highest to lowest. Every deck's explosive must carry a
        /// CosmosID, because .Value is read.
        /// </summary>
        private static ChangeDesignHoleAction GetHoleAction(HoleLoading loading)
        {
            var holeHasVariableDeck = false;

            var action = new ChangeDesignHoleAction
            {
                Decks = loading.Decks
                    .OrderByDescending(x => x.DeckInx)
                    .Select(x => new ChangeDesignDeck
                    {
                        IsVariable = x.Variable,
                        Length = (decimal)x.Length,
                        ProductId = x.Explosive.CosmosID.Value
                    }).ToArray()
            };

            // If they've specified more than one variable length, just make the others fixed. Safest thing to do.
            foreach (var deck in action.Decks)
            {
                // The first variable deck met in the sorted order keeps its flag. That is the
                // variable deck with the highest DeckInx.
                if (deck.IsVariable)
                {
                    if (holeHasVariableDeck)
                        deck.IsVariable = false;
                    else
                        holeHasVariableDeck = true;
                }
            }

            return action;
        }

        /// <summary>
        /// Fixes the deck count from the first range. Each range adds one record of its end deck
        /// lengths in the range's own deck order, without reversal.
        /// </summary>
        private static HoleLoadingTable FromCosmosTable(List<ChangeDesignRange> cosTables)
        {
            if (cosTables.Count == 0) return null;

            var table = new HoleLoadingTable
            {
                NumDecks = cosTables[0].Decks.Length
            };

            foreach (var cosData in cosTables)
            {
                table.AddRecord(cosData.Decks.Select(x => (double)x.EndDeckLength).ToArray());
            }
            return table;
        }

        /// <summary>
        /// Callers reach this only when the loading has at least one table, so the ranges are never
        /// null here.
        /// </summary>
        private static HoleLengthChangeDesignHoleAction GetHoleLengthChangeDesignAction(HoleLoading loading)
        {
            var action = new HoleLengthChangeDesignHoleAction
            {
                Ranges = GetCosmosTablesFromShotplus(loading).ToArray()
            };

            return action;
        }

        /// <summary>
        /// Converts each rule test into a trigger by name, passing the material-type not-equal flag
        /// as AddCondition does in FromGuiRule.
        /// </summary>
        private static HolePropertyValueTrigger[] GetTriggers(List<HoleLoadingRuleTest> tests, List<string> spHoleTypes, List<string> spMaterialTypes)
        {
            var triggers = tests.Select(x => new HolePropertyValueTrigger
            {
                Property = x.DataValueType.ToHoleProperty().ToString(),
                Test = x.ConditionType.ToRelationalOperator().ToString(),
                Value = x.DataValueType.ToValueString(x.Value, spHoleTypes, spMaterialTypes, 
                    x.DataValueType == RuleDataValue.MaterialType && x.ConditionType == RuleCondition.NotEqualTo)
            })
                .ToArray();

            return triggers;
        }

        /// <summary>
        /// A range-based action gets its decks from GetFullHoleLoading. Its loading tables are then
        /// replaced entirely by the single table built from the ranges, so tables already on the
        /// loading never survive.
        /// </summary>
        private static HoleLoading GetHoleLoading(Cosmos.HoleLogic.Abstractions.Rules.IHoleAction action, Func<Guid?, Guid?, BaseResource> getProduct)
        {
            if (action is ChangeDesignHoleAction changeDesignHoleAction)
            {
                return GetBasicHoleLoading(changeDesignHoleAction, getProduct);
            }

            if (action is HoleLengthChangeDesignHoleAction holeLengthChangeDesignHoleAction)
            {
                var loading = GetFullHoleLoading(holeLengthChangeDesignHoleAction, getProduct);

                loading.LoadingTables.Clear();
                loading.LoadingTables.AddRange(GetLoadingTables(holeLengthChangeDesignHoleAction, loading.NumDecks));

                return loading;
            }

            return null;
        }

        /// <summary>
        /// The deck layout and total length come from the last range's end lengths, which is the
        /// longest hole the action describes. The loading's existing first deck is reused, and a
        /// deck is added for each further deck. No deck is marked variable here.
        /// </summary>
        private static HoleLoading GetFullHoleLoading(HoleLengthChangeDesignHoleAction holeLengthChangeDesignHoleAction, Func<Guid?,Guid?,BaseResource> getProduct)
        {
            var loading = new HoleLoading();

            if (holeLengthChangeDesignHoleAction.Ranges.Length > 0)
            {
                var lastRange = holeLengthChangeDesignHoleAction.Ranges[holeLengthChangeDesignHoleAction.Ranges.Length - 1];
                loading.Length = lastRange.Decks.Sum(x => (double)x.EndDeckLength);
                var isFirstDeck = true;

                foreach (var deck in lastRange.Decks)
                {
                    var newDeck = isFirstDeck ? loading.Decks.First() : loading.AddDeck(0, HoleDeckType.Standard);
                    newDeck.DeckType = HoleDeckType.Standard;
                    // When getProduct gives nothing usable as an ExplResource, the context's
                    // GRID_AIR resource is used. AddRef is then called on whichever explosive was
                    // assigned.
                    newDeck.Explosive = getProduct(deck.ProductId, null) as ExplResource ?? (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR);
                    newDeck.Explosive.AddRef();
                    newDeck.Length = (double)deck.EndDeckLength;
                    isFirstDeck = false;
                }
            }
            
            return loading;
        }

        /// <summary>
        /// Builds one table with a record of start deck lengths for each range, plus a closing
        /// record of the last range's end lengths. Two ranges therefore give three records. Reverse
        /// undoes the highest-index-first deck order of the ranges.
        /// </summary>
        private static IEnumerable<HoleLoadingTable> GetLoadingTables(HoleLengthChangeDesignHoleAction holeLengthChangeDesignHoleAction, int numDecks)
        {
            var table = new HoleLoadingTable(numDecks);
            foreach (var range in holeLengthChangeDesignHoleAction.Ranges)
            {
                table.AddRecord(range.Decks.Select(x => (double)x.StartDeckLength).Reverse().ToArray());
            }
            if (holeLengthChangeDesignHoleAction.Ranges.Length > 0)
            {
                var lastRange = holeLengthChangeDesignHoleAction.Ranges[holeLengthChangeDesignHoleAction.Ranges.Length - 1];
                table.AddRecord(lastRange.Decks.Select(x => (double)x.EndDeckLength).Reverse().ToArray());
            }

            return new[] { table };
        }

        /// <summary>
        /// Decks are created in the action's order, and the hole length is their summed length.
        /// Only the first deck flagged variable is passed to SetVariableDeck, so later flags are
        /// ignored.
        /// </summary>
        private static HoleLoading GetBasicHoleLoading(ChangeDesignHoleAction changeDesignHoleAction, Func<Guid?, Guid?, BaseResource> getProduct)
        {
            var loading = new HoleLoading();
            var passFirstDeck = true;
            HoleLoadingDeck variableDeck = null;
            var holeLength = 0d;

            foreach (var deck in changeDesignHoleAction.Decks)
            {
                var newDeck = passFirstDeck ? loading.Decks.First() : loading.AddDeck(0, HoleDeckType.Standard);
                newDeck.DeckType = HoleDeckType.Standard;
                newDeck.Explosive = getProduct(deck.ProductId, null) as ExplResource ?? (ExplResource)BlastContext.Context.Resources.GetResource(ExplResource.GRID_AIR);
                newDeck.Explosive.AddRef();
                newDeck.Length = (double)deck.Length;
                holeLength += (double)deck.Length;
                if (deck.IsVariable && variableDeck == null)
                {
                    variableDeck = newDeck;
                }

                passFirstDeck = false;
            }

            if (variableDeck != null)
            {
                loading.SetVariableDeck(variableDeck);
            }

            loading.Length = holeLength;

            return loading;
        }

        /// <summary>
        /// Property and test names are parsed with Enum.TryParse, which is case-sensitive here. An
        /// unparsable name throws ArgumentException that quotes the bad text.
        /// </summary>
        private static List<HoleLoadingRuleTest> GetTriggers(HolePropertyValueTrigger[] trigger, Dictionary<string, int> spHoleTypes, Dictionary<string, int> spMaterialTypes)
        {
            return trigger.Select(y =>
            {
                if (!Enum.TryParse<HoleProperty>(y.Property, out var holeProperty))
                {
                    throw new ArgumentException("Invalid property specified in loading rule. (" + y.Property + ")");
                }
                var ruleDataValue = holeProperty.ToRuleDataValue();
                if (!Enum.TryParse<RelationalOperator>(y.Test, out var relationalOp))
                {
                    throw new ArgumentException("Invalid test specified in loading rule. (" + y.Test + ")");
                }

                return new HoleLoadingRuleTest(ruleDataValue, relationalOp.ToRuleCondition(),
                    holeProperty.ToRuleValue(y.Value, spHoleTypes, spMaterialTypes));
            }
            ).ToList();
        }
    }
}
