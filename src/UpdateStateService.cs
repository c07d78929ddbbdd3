/*
 * Decides which update state to hand back by weighing a freshly fetched service state against the
 * one kept in the store. A state older than 14 days by the injected clock counts as expired. When
 * the service fails, an expired state is offered again as available. On saving, a cancelled or
 * failed download is turned into Deferred before it reaches the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public class UpdateStateService : IUpdateStateService
    {
        private readonly IProductUpdateService _productUpdaterService;
        private readonly IUpdateStateStore _updateStateStore;
        private readonly IClock _clock;

        public UpdateStateService(IProductUpdateService productUpdaterService, IUpdateStateStore updateStateStore, IClock clock)
        {
            _productUpdaterService = productUpdaterService;
            _updateStateStore = updateStateStore;
            _clock = clock;
        }

        public UpdateState GetUpdateState(UpdateRequest request)
        {
            // Both states are read up front, even when the request is resuming and the stored
            // state goes unused.
            var serviceState = _productUpdaterService.GetState(request);
            var storedState = _updateStateStore.GetState(request);

            // Example: a request that is not resuming, a stored state modified 20 days ago, and a
            // service returning GetUpdateInformationFailed. The first two keys return false and
            // the third matches, so the stored information comes back marked UpdateAvailable.
            var stateByCondition = new Dictionary<Func<bool>, Func<UpdateState>>
            {
                {WhenResuming(request), ReturnWith(serviceState)},
                {WhenNoStoredState(storedState), ReturnWith(serviceState)},
                {WhenExpiredAndServiceFailed(storedState, serviceState), AvailableStateBasedOn(storedState)},
                {WhenExpired(storedState, serviceState), ReturnWith(serviceState)},
                {Otherwise(), ReturnWith(storedState)},
            };

            // First runs each condition key in enumeration order and builds the state from the
            // first that returns true; because Otherwise always returns true, First always finds a
            // match.
            return stateByCondition.First(x => x.Key()).Value();
        }

        static Func<bool> WhenResuming(UpdateRequest request)
        {
            return () => request.IsResuming;
        }

        static Func<bool> WhenNoStoredState(UpdateState storedState)
        {
            return () => storedState == null;
        }

        Func<bool> WhenExpiredAndServiceFailed(UpdateState storedState, UpdateState serviceState)
        {
            return () => IsExpired(storedState) && HasFailed(serviceState);
        }

        Func<bool> WhenExpired(UpdateState storedState, UpdateState serviceState)
        {
            return () => IsExpired(storedState) && HasSucceeded(serviceState);
        }

        static Func<bool> Otherwise()
        {
            return () => true;
        }

        static Func<UpdateState> ReturnWith(UpdateState state)
        {
            return () => state;
        }

        /// <summary>
        /// Keeps the stored information, version and timestamp but resets the status to
        /// UpdateAvailable; since LastModified is unchanged, the state stays expired on later
        /// calls.
        /// </summary>
        static Func<UpdateState> AvailableStateBasedOn(UpdateState storedState)
            => () => new UpdateState(ProgramUpdateStatus.UpdateAvailable, storedState.Information, storedState.ExistingVersion, storedState.LastModified);

        bool IsExpired(UpdateState storedState)
        {
            // Expiry needs strictly more than 14 days since LastModified, so a state exactly 14
            // days old is still current.
            return _clock.Now() - storedState.LastModified > TimeSpan.FromDays(14);
        }

        static bool HasSucceeded(UpdateState serviceState)
        {
            // Every status other than GetUpdateInformationFailed counts as success here, including
            // None and Failed.
            return serviceState.Status != ProgramUpdateStatus.GetUpdateInformationFailed;
        }

        static bool HasFailed(UpdateState serviceState)
        {
            return serviceState.Status == ProgramUpdateStatus.GetUpdateInformationFailed;
        }

        public void SetUpdateState(UpdateRequest request, UpdateState state)
        {
            var adjustedState = state;
            // state must not be null, because its Status is read here; every status other than
            // these two is saved unchanged.
            if (state.Status == ProgramUpdateStatus.DownloadCancelled ||
                state.Status == ProgramUpdateStatus.DownloadFailed)
            {
                adjustedState = new UpdateState(ProgramUpdateStatus.Deferred, state.Information, state.ExistingVersion, state.LastModified);
            }
            _updateStateStore.SaveState(request, adjustedState);
        }
    }
}
