/*
 * Answers, for a tunnel round, the blast-context questions PVS asks: which initiation point of a
 * deck counts as worst case, the tooltip data for that pick, and the deepest charged hole length.
 * Both deck methods choose by the deck's FiringTimeMSIdentifier. Toe takes the deepest point.
 * Collar takes the deepest point within 0.1 of the collar. Any other setting scans the round's
 * used nodes for the lowest PatternInHoleInitTime. Neither method keeps state between calls.
 */
using C5;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Reporting;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using QuateLio;
using Calnoza.Utils;
using Calnoza.WinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Classes;
using SPTunnels.Classes;
using Point = System.Drawing.Point;
using Path = System.IO.Path;
using Calnoza.Utils.IO;

namespace Galmevo.SPTunnels;

public partial class SPTBlast
{
    IInitiationPoint? IBlastContext.GetWorstCaseInitiationPointForPVS(HoleLoadingDeck deck)
    {
        var selectedDataPoint = deck.InitiationSystem?.FiringTimeMSIdentifier;
        // Only points carrying this deck's own index are candidates.
        var initPoints = deck.InitiationPoints.Where(x => x.DeckInx == deck.DeckInx);

        if (selectedDataPoint == EIdentifierOption.Toe)
        {
            return initPoints.OrderByDescending(h => h.TimingDepth).FirstOrDefault();
        }

        if (selectedDataPoint == EIdentifierOption.Collar)
        {
            // Points shallower than 0.1 count as at the collar. Of depths 0.0 and 0.05 the 0.05
            // one wins, and equal depths go to the longer hole.
            return initPoints.Where(h => h.TimingDepth < 0.1).OrderByDescending(h => h.TimingDepth).ThenByDescending(h => ((IBaseHole)h.Node).Length).FirstOrDefault();
        }

        //  Calculate the shortest time
        var shortestTime = 999999.9;
        // The default is the deck's first matching point, or null when there is none. A node only
        // replaces it with a time under the 999999.9 starting value.
        IInitiationPoint bestInitPoint = initPoints.FirstOrDefault()!;

        foreach (var node in _Nodes)
        {
            if (!((IInitiationPoint)node.Initiation).IsUsed)
                continue;

            foreach (var deck2 in node.Decks)
            {
                if (deck.DeckInx != deck2.DeckInx)
                    continue;

                // For a node with a lower time, only the deck's first matching point passes the
                // comparison, because shortestTime is lowered at once.
                foreach (InitiationPoint p in deck.InitiationPoints)
                {
                    if (((IInitiationPoint)p).DeckInx != deck.DeckInx)
                        continue;

                    if (node.PatternInHoleInitTime < shortestTime)
                    {
                        shortestTime = node.PatternInHoleInitTime;
                        bestInitPoint = p;
                    }
                }
            }

        }

        return bestInitPoint;
    }

    List<ToolTipFieldData>? IBlastContext.GetTooltipDataForPVS(HoleLoadingDeck deck)
    {
        var selectedDataPoint = deck.InitiationSystem?.FiringTimeMSIdentifier;
        var initPoints = deck.InitiationPoints.Where(x => x.DeckInx == deck.DeckInx);

        if (selectedDataPoint == EIdentifierOption.Toe)
        {
            return initPoints.OrderByDescending(h => h.TimingDepth).FirstOrDefault()?.Node.GetTooltipData(null);
        }

        if (selectedDataPoint == EIdentifierOption.Collar)
        {
            return initPoints.Where(h => h.TimingDepth < 0.1).OrderByDescending(h => h.TimingDepth).ThenByDescending(h => ((IBaseHole)h.Node).Length).FirstOrDefault()?.Node.GetTooltipData(null);
        }

        //  Calculate the shortest time
        var shortestTime = 999999.9;
        IInitiationPoint bestInitPoint = initPoints.FirstOrDefault()!;
        // Needs at least one matching point, since its node is read here before any scan.
        BaseNode bestNode = bestInitPoint.Node;

        foreach (var node in _Nodes)
        {
            if (!node.Initiation.IsUsed)
                continue;

            foreach (var deck2 in node.Decks)
            {
                if (deck.DeckInx != deck2.DeckInx)
                    continue;

                // For each used node with a same-index deck, every hole's same-index points are
                // walked. bestNode ends as the used node with the lowest PatternInHoleInitTime,
                // and that node's tooltip is returned.
                foreach (SPTHole h in Holes())
                {
                    foreach (var deck3 in h.Decks)
                    {
                        if (deck.DeckInx != deck3.DeckInx)
                            continue;

                        foreach (var p in deck3.InitiationPoints)
                        {
                            if (((IInitiationPoint)p).DeckInx != deck.DeckInx)
                                continue;

                            if (node.PatternInHoleInitTime < shortestTime)
                            {
                                shortestTime = node.PatternInHoleInitTime;
                                bestInitPoint = p;
                                bestNode = node;
                            }
                        }
                    }
                }
            }
        }

        return bestNode.GetTooltipData(null);
    }

    /// <summary>
    /// Only holes with a charge length above zero count. With none, Max throws
    /// InvalidOperationException.
    /// </summary>
    double IBlastContext.GetDeepestActiveHoleLength() => Holes().Where(h => h.ChargeLength > 0).Max(h => h.Length);
}
