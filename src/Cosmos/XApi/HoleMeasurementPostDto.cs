/*
 * Builds the measurement posts to send for one hole, yielding one post for each property whose
 * current value is missing from, or differs from, the hole's last stored measurement of that
 * property. Each block finds the latest stored measurement of its kind with LastOrDefault and
 * parses its text with the invariant culture. Numbers are compared with a tolerance of 0.01, or
 * 0.1 for temperature, and flags by boolean equality. Timestamps come from the newest matching
 * entry in the loading tracking's parameter history, or else from five minutes before now, in UTC.
 * Because the method is an iterator, hole state and the login are read only when the result is
 * enumerated, and again on each enumeration.
 */
using Cosmos.Authentication;
using Cosmos.Holes.Contracts;
using Cosmos.Holes.Contracts.Post;
using Galmevo.CommonDesign;
using static Galmevo.CommonDesign.BlastContext;
using Galmevo.CommonDesign.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.HoleTracking;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cosmos.XApi
{
    public static class HoleMeasurementPostDto
    {
        /// <summary>
        /// Yields at most eight posts, in a fixed order: depth to water, depth to wet sides,
        /// diameter, length, trigger length, temperature, not drilled, abandoned. A stored value
        /// that double.Parse or bool.Parse cannot read throws during enumeration, not when this
        /// method is called.
        /// </summary>
        internal static IEnumerable<HoleMeasurementPost> FromSPHole(SPHole hole)
        {
            // Fixed device name stamped on every post from this method.
            var deviceName = "SHOTPLUS";

            // Falls back to the placeholder when there is no authenticator instance or no active
            // login.
            var userName = CosmosAuthenticator.Instance?.ActiveLogin?.Username ?? "unknown SP user";

            var wetState = hole.WetState;
            // Depth to water is considered only when the hole is not in the NoWater state, whereas
            // depth to wet sides below is checked whatever the wet state.
            if (wetState != WetStateType.NoWater)
            {
                // Depth to water
                var depthToWaterMeasurement = hole.CosmosMeasurements.HoleMeasurements
                    .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.DepthToWater)
                    .LastOrDefault();

                // For example, DepthToWaterEx 3.5 against a stored "3.505" differs by 0.005, so
                // nothing is sent; against "3.52" it differs by 0.02, so a post is yielded.
                if (hole.DepthToWaterEx.HasValue
                    && (depthToWaterMeasurement?.Value == null
                        || Math.Abs(hole.DepthToWaterEx.Value - double.Parse(depthToWaterMeasurement.Value, CultureInfo.InvariantCulture)) > 0.01))
                {
                    // The timestamp is taken from the last WaterStart entry recorded in loaded
                    // mode.
                    var parameterHistory = hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WaterStart);
                    var parameters = parameterHistory.LastOrDefault();

                    // The fallback takes local now minus five minutes and then converts it to UTC.
                    var timeOccurred = parameters != null ? parameters.Timestamp.ToUniversalTime() : DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime();

                    yield return new HoleMeasurementPost
                    {
                        DeviceName = deviceName,
                        HoleName = hole.HoleID,
                        Property = HoleMeasurementProperty.DepthToWater,
                        TimeOccurred = timeOccurred,
                        UserName = userName,
                        Value = hole.DepthToWaterEx.Value.ToString(CultureInfo.InvariantCulture)
                    };
                }
            }

            // Depth to wet sides
            var depthToWetSidesMeasurement = hole.CosmosMeasurements.HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.DepthToWetSides)
                .LastOrDefault();
            // The value sent and compared is the depth to wet sides, Length minus WetSidesEx. For
            // example, Length 12 and WetSidesEx 4 give 8, which is compared with the stored value.
            if (hole.WetSidesEx.HasValue
                && (depthToWetSidesMeasurement?.Value == null
                    || Math.Abs(hole.Length - hole.WetSidesEx.Value - double.Parse(depthToWetSidesMeasurement.Value, CultureInfo.InvariantCulture)) > 0.01))
            {
                var parameterHistory = hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WetSides);
                var parameters = parameterHistory.LastOrDefault();

                var timeOccurred = parameters != null ? parameters.Timestamp.ToUniversalTime() : DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime();

                yield return new HoleMeasurementPost
                {
                    DeviceName = deviceName,
                    HoleName = hole.HoleID,
                    Property = HoleMeasurementProperty.DepthToWetSides,
                    TimeOccurred = timeOccurred,
                    UserName = userName,
                    Value = (hole.Length - hole.WetSidesEx.Value).ToString(CultureInfo.InvariantCulture)
                };
            }

            // Diameter
            var diameterMeasurement = hole.CosmosMeasurements.HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.Diameter)
                .LastOrDefault();
            // MeasuredDiameter is divided by 1000 before both the comparison and the post. For
            // example, 115 becomes 0.115 and is sent as "0.115" through the "f3" format.
            if (hole.MeasuredDiameter.HasValue
                && (diameterMeasurement?.Value == null
                    || Math.Abs(hole.MeasuredDiameter.Value / 1000.0 - double.Parse(diameterMeasurement.Value, CultureInfo.InvariantCulture)) > 0.01))
            {
                // Unlike the other properties, the diameter's time comes from DrillDataUtc when
                // set, not from the parameter history.
                yield return new HoleMeasurementPost
                {
                    DeviceName = deviceName,
                    HoleName = hole.HoleID,
                    Property = HoleMeasurementProperty.Diameter,
                    TimeOccurred = hole.DrillDataUtc?.ToUniversalTime() ?? DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime(),
                    UserName = userName,
                    Value = (hole.MeasuredDiameter.Value / 1000.0).ToString("f3", CultureInfo.InvariantCulture)
                };
            }

            // Measured length
            if (hole.MeasuredLength.HasValue && hole.MeasuredLength > 1.1 / 100)
            {
                // Reached only when the measured length exceeds 0.011, so an unmeasured or
                // near-zero length never produces a Length post.
                var lengthMeasurement = hole.CosmosMeasurements.HoleMeasurements
                    .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.Length)
                    .LastOrDefault();
                var parameterHistory = hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.DippedLength);
                var parameters = parameterHistory.LastOrDefault();
                // The timestamp is worked out before the comparison, so the history is queried
                // even when no post follows.
                var timeOccurred = parameters != null ? parameters.Timestamp.ToUniversalTime() : DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime();

                // A null stored value counts as a change, so the first measured length is always
                // sent.
                if (lengthMeasurement?.Value == null
                    || Math.Abs(hole.MeasuredLength.Value - double.Parse(lengthMeasurement.Value, CultureInfo.InvariantCulture)) > 0.01)
                {
                    yield return new HoleMeasurementPost
                    {
                        DeviceName = deviceName,
                        HoleName = hole.HoleID,
                        Property = HoleMeasurementProperty.Length,
                        TimeOccurred = timeOccurred,
                        UserName = userName,
                        Value = hole.MeasuredLength.Value.ToString(CultureInfo.InvariantCulture)
                    };
                }
            }

            // A hole length at or below 0.011 yields a TriggerLengthSent post of "true" on every
            // enumeration. It is not compared with any stored measurement.
            if (hole.Length <= 1.1 / 100)
            {
                yield return new HoleMeasurementPost
                {
                    DeviceName = deviceName,
                    HoleName = hole.HoleID,
                    Property = HoleMeasurementProperty.TriggerLengthSent,
                    TimeOccurred = DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime(),
                    UserName = userName,
                    Value = "true"
                };
            }

            // Temperature
            if (hole.Temperature.HasValue)
            {
                var temperatureMeasurement = hole.CosmosMeasurements.HoleMeasurements
                    .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.Temperature)
                    .LastOrDefault();
                // Temperature uses the Temperature entries of the loaded-mode history for its
                // time.
                var parameterHistory = hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Temperature);
                var parameters = parameterHistory.LastOrDefault();
                var timeOccurred = parameters != null ? parameters.Timestamp.ToUniversalTime() : DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime();

                // The tolerance here is 0.1, and the value is sent with three decimals. For
                // example, 21.45 against a stored "21.5" differs by 0.05, so nothing is sent.
                if (hole.Temperature.HasValue
                    && (temperatureMeasurement?.Value == null
                        || Math.Abs(hole.Temperature.Value - double.Parse(temperatureMeasurement.Value, CultureInfo.InvariantCulture)) > 0.1))
                {
                    yield return new HoleMeasurementPost
                    {
                        DeviceName = deviceName,
                        HoleName = hole.HoleID,
                        Property = HoleMeasurementProperty.Temperature,
                        TimeOccurred = timeOccurred,
                        UserName = userName,
                        Value = hole.Temperature.Value.ToString("f3", CultureInfo.InvariantCulture)
                    };
                }
            }

            // Not drilled
            var notDrilledMeasurement = hole.CosmosMeasurements.HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.NotDrilled)
                .LastOrDefault();
            // The flag is considered when the hole is marked not drilled, or when the history for
            // any mode, queried with the extra true argument, has at least one NotDrilled entry.
            // That lets a cleared flag still be reported.
            if (hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Any, HoleParamType.NotDrilled, true).Any() || hole.NotDrilled)
            {
                // The same history query is made again here to pick the latest entry for the
                // timestamp.
                var parameterHistory = hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Any, HoleParamType.NotDrilled, true);
                var parameters = parameterHistory.LastOrDefault();
                var timeOccurred = parameters != null ? parameters.Timestamp.ToUniversalTime() : DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime();

                // The stored text is parsed with bool.Parse, which accepts "true" or "false" in
                // any letter case. The value sent is the ToString of HoleStateIsNotDrilled, which
                // is "True" or "False".
                if (notDrilledMeasurement?.Value == null
                    || bool.Parse(notDrilledMeasurement.Value) != hole.NotDrilled)
                {
                    yield return new HoleMeasurementPost
                    {
                        DeviceName = deviceName,
                        HoleName = hole.HoleID,
                        Property = HoleMeasurementProperty.NotDrilled,
                        TimeOccurred = timeOccurred,
                        UserName = userName,
                        Value = hole.HoleStateIsNotDrilled.ToString()
                    };
                }
            }

            // Abandoned
            var abandonedMeasurement = hole.CosmosMeasurements.HoleMeasurements
                .Where(x => x.Property == SPCosmosHoleMeasurement.PropertyEnum.Abandoned)
                .LastOrDefault();
            // Abandoned follows the same pattern as not drilled: it is sent when the flag is set
            // or the history has an Abandoned entry, and the stored value differs or is absent.
            if (hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Any, HoleParamType.Abandoned, true).Any() || hole.IsAbandoned)
            {
                var parameterHistory = hole.LoadingTracking.GetParameterHistory(HoleModeQuery.Any, HoleParamType.Abandoned, true);
                var parameters = parameterHistory.LastOrDefault();
                var timeOccurred = parameters != null ? parameters.Timestamp.ToUniversalTime() : DateTime.Now.Subtract(TimeSpan.FromMinutes(5)).ToUniversalTime();

                if (abandonedMeasurement?.Value == null
                    || bool.Parse(abandonedMeasurement.Value) != hole.IsAbandoned)
                {
                    // The post carries HoleStateIsAbandoned, written in its capitalised boolean
                    // form.
                    yield return new HoleMeasurementPost
                    {
                        DeviceName = deviceName,
                        HoleName = hole.HoleID,
                        Property = HoleMeasurementProperty.Abandoned,
                        TimeOccurred = timeOccurred,
                        UserName = userName,
                        Value = hole.HoleStateIsAbandoned.ToString()
                    };
                }
            }
        }

    }
}
