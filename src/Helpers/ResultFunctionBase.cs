/*
 * Result types for booking checks. Each result reports success, an error flag and which check
 * produced it, through TypeCheckFunction. Specialized results add subscription, place or booking
 * counts, and ResultGlobalCheckFunction groups one result of each kind, or lists of them, into a
 * single object.
 */
using static ClubManagerPRO.Helpers.Constants;

namespace ClubManagerPRO.Helpers
{
    public class ResultFunctionBase
    {
        public bool IsSuccess { get; set; }
        public bool HasError { get; set; }
        /// <summary>
        /// This identifies which check a result came from, so a single base type can carry
        /// different checks.
        /// </summary>
        public TypeCheckFunction TypeCheck { get; set; }
    }

    public class ResultStipulationFunction : ResultFunctionBase
    {
        public int? IdSubscription { get; set; }
        /// <summary>
        /// This nests further results under one subscription result, so the results form a tree
        /// rather than a flat list.
        /// </summary>
        public List<ResultFunctionBase> ChildResult { get; set; }
    }

    public class ResultPlaceFunction : ResultFunctionBase
    {
        public int? Id { get; set; }
        public bool IsReserve { get; set; }
        public int? PlaceBookedNow { get; set; }
        public int? PlaceReservedNow { get; set; }
    }

    public class ResultBookedFunction : ResultFunctionBase
    {
        public int? ActiveBookingPlace { get; set; }
        public int? ReserveBookingPlace { get; set; }
    }

    /// <summary>
    /// This does not derive from ResultFunctionBase and has no success flag of its own. Callers
    /// have to inspect each contained result.
    /// </summary>
    public class ResultGlobalCheckFunction
    {
        public ResultPlaceFunction ResultPlaceFunction { get; set; }
        public List<ResultStipulationFunction> ResultStipulationFunctions { get; set; }
        public ResultFunctionBase ResultInsurranceFunction { get; set; }
        public List<ResultBookedFunction> ResultBookedFunctions { get; set; }
    }
}
