/*
 * Error reason codes held as string constants, each equal to its own identifier through nameof.
 * Renaming a constant therefore also changes the text it carries, and any caller comparing against
 * the old text stops matching. Several codes come in pairs that cover both outcomes of one check,
 * such as a logger being null or not null, or the product type being or not being Ebs. The class
 * only declares constants and does not read them itself.
 */
namespace Cosmos.PlanLob.Contracts
{
    public class ErrorDetailReason
    {
        /// <summary>
        /// These codes concern the tie-up as a whole and the request around it: the tie-up lookup,
        /// the model, the plan id, the plan state and the tie-up type.
        /// </summary>
        public const string SurfaceTieUpNotFound = nameof(SurfaceTieUpNotFound);
        public const string InvalidModel = nameof(InvalidModel);
        public const string PlanIdInvalid = nameof(PlanIdInvalid);
        public const string PlanIsNotReady = nameof(PlanIsNotReady);
        public const string SurfaceTieUpTypeInvalid = nameof(SurfaceTieUpTypeInvalid);
        /// <summary>
        /// Lead-in codes follow the lead-in contract fields: the list and its count, node numbers
        /// and their duplicates, the detonator total, and the logger's presence, type, number and
        /// blaster.
        /// </summary>
        public const string LeadInsInvalid = nameof(LeadInsInvalid);
        public const string LeadInCountInvalid = nameof(LeadInCountInvalid);
        public const string LeadInNodeNumberInvalid = nameof(LeadInNodeNumberInvalid);
        public const string DuplicateLeadInNodeNumber = nameof(DuplicateLeadInNodeNumber);
        public const string TotalDetsInvalid = nameof(TotalDetsInvalid);
        public const string LoggerIsNotNull = nameof(LoggerIsNotNull);
        public const string LoggerIsNull = nameof(LoggerIsNull);
        public const string LoggerTypeInvalid = nameof(LoggerTypeInvalid);
        public const string LoggerNumberInvalid = nameof(LoggerNumberInvalid);
        public const string BlasterInvalid = nameof(BlasterInvalid);
        /// <summary>
        /// Tie-type codes cover the list, its count, the numbers and their duplicates, product
        /// availability and product type, and each product and variant id.
        /// </summary>
        public const string TieTypesInvalid = nameof(TieTypesInvalid);
        public const string TieTypeCountInvalid = nameof(TieTypeCountInvalid);
        public const string TieTypeNumberInvalid = nameof(TieTypeNumberInvalid);
        public const string DuplicateTieTypeNumbers = nameof(DuplicateTieTypeNumbers);
        public const string ProductUnavailable = nameof(ProductUnavailable);
        public const string ProductVariantUnavailable = nameof(ProductVariantUnavailable);
        public const string SecondProductUnavailable = nameof(SecondProductUnavailable);
        public const string SecondProductVariantUnavailable = nameof(SecondProductVariantUnavailable);
        public const string UnsupportedProductType = nameof(UnsupportedProductType);
        public const string ProductTypeIsEbs = nameof(ProductTypeIsEbs);
        public const string ProductTypeIsNotEbs = nameof(ProductTypeIsNotEbs);
        public const string ProductIdInvalid = nameof(ProductIdInvalid);
        public const string VariantIdInvalid = nameof(VariantIdInvalid);
        /// <summary>
        /// The second product and variant have their own codes for null and not-null cases, since
        /// those ids are nullable in every tie-type contract.
        /// </summary>
        public const string SecondProductIdInvalid = nameof(SecondProductIdInvalid);
        public const string SecondVariantIdInvalid = nameof(SecondVariantIdInvalid);
        public const string SecondProductIdNotNull = nameof(SecondProductIdNotNull);
        public const string SecondVariantIdNotNull = nameof(SecondVariantIdNotNull);
        public const string SecondProductIdNull = nameof(SecondProductIdNull);
        public const string SecondVariantIdNull = nameof(SecondVariantIdNull);
        /// <summary>
        /// Node codes cover the node list, count, duplicate numbers, delay and hole, followed by
        /// codes for each node's outgoing ties and their type and bend type.
        /// </summary>
        public const string NodesInvalid = nameof(NodesInvalid);
        public const string NodeCountInvalid = nameof(NodeCountInvalid);
        public const string DuplicateNodeNumbers = nameof(DuplicateNodeNumbers);
        public const string NodeNumberInvalid = nameof(NodeNumberInvalid);
        public const string NodeDelayInvalid = nameof(NodeDelayInvalid);
        public const string HoleNameInvalid = nameof(HoleNameInvalid);
        public const string HoleUnavailable = nameof(HoleUnavailable);
        public const string OutgoingTiesInvalid = nameof(OutgoingTiesInvalid);
        public const string DuplicateOutgoingTies = nameof(DuplicateOutgoingTies);
        public const string OutgoingTieCountInvalid = nameof(OutgoingTieCountInvalid);
        public const string OutgoingTieNumberInvalid = nameof(OutgoingTieNumberInvalid);
        public const string OutgoingTieTypeInvalid = nameof(OutgoingTieTypeInvalid);
        public const string OutgoingTieBendTypeInvalid = nameof(OutgoingTieBendTypeInvalid);
        /// <summary>
        /// These two codes are about how nodes link together rather than about a single field.
        /// </summary>
        public const string NodesInLoop = nameof(NodesInLoop);
        public const string NodeNotConnectedToLeadIn = nameof(NodeNotConnectedToLeadIn);
        /// <summary>
        /// The last codes concern query inputs rather than tie-up content: a modified-since value,
        /// requested lob types and their duplicates, and a limit.
        /// </summary>
        public const string ModifiedSinceInvalid = nameof(ModifiedSinceInvalid);
        public const string LobTypesInvalid = nameof(LobTypesInvalid);
        public const string DuplicateLobTypes = nameof(DuplicateLobTypes);
        public const string LimitInvalid = nameof(LimitInvalid);
    }
}
