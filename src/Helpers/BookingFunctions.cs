/*
 * Decides whether a member may book a planned lesson and explains a refusal.
 * GetSubscriptionByCourseOnTypology or GetSubscriptionAsync loads the member's subscriptions,
 * filters them and orders them. HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek then walks
 * that ordered list and checks lesson credits and weekly caps against existing reservations; it
 * uses HaveAvailableBookForMaxPlatesWeekTypeSubscription and MarkSubscriptionValid, which in turn
 * calls CheckMedicalCertificate. Separate checks cover the membership fee, insurance, daily and
 * weekly course or activity limits, and single active bookings. CreateMessageOnBlock turns the
 * failed results held in a ResultGlobalCheckFunction into one bulleted text. Every member is
 * static and holds no state; data is fetched again through DataService on each call.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;

namespace ClubManagerPRO.Helpers
{
    /// <summary>
    /// Holds no fields, so the methods can be called in any order; each check rereads what it needs
    /// from DataService or takes it as arguments.
    /// </summary>
    public class BookingFunctions
    {
		//GetSubscriptionWithCourse
		public static async Task<List<Subscription>> GetSubscriptionByCourseOnTypology(PlanningView p)
        {
            // Keeps the subscriptions whose typology lists the lesson's course, rather than the
            // subscription's own course list, and returns them in booking priority order.
            try
            {
                //ottengo abb settimengali
                List<Subscription> allSubscriptions = await DataService.GetSubscriptionsAsync();
                // Completed subscriptions are dropped before any other filter, whatever their
                // dates.
                List<Subscription> subscriptions = allSubscriptions
                        .Where(s => s.Stato != (int)Enums.StatiAbbonamento.Completato)
                        .ToList();

				var subscriptionTypologies = await DataService.GetSubscriptionTypologiesAsync(true);

				var typologyAll = subscriptionTypologies;

				// The brackets make the match exact inside the Corsi text: course 7 gives "[7]",
				// which is not a substring of "[17]".
				string contr_idCr = $"[{p.IdCorso}]";
                // A subscription with no start date passes the date test. One with a start date
                // also needs an end date, and the lesson date must fall within both, inclusive.
                // The join drops subscriptions whose type is missing from the typology list.
                // Ordering by priority, then with non-lesson subscriptions before lesson ones
                // (false sorts first), matters because the booking check takes the first usable
                // entry and treats the last one as the fallback.
                return subscriptions
                    .Where(s => (
                        s.AbbFlagAbbonamento &&
                        s.FlagPermettiPrenotazione &&
                        (!s.DataInizio.HasValue || (s.DataInizio <= p.DataLezione && s.DataFine.HasValue && s.DataFine >= p.DataLezione))
                        ))
                    .Join(typologyAll,
                        s => s.IdTipoAbbonamento,
                        st => st.IdTipoAbbonamento,
                        (s, st) => new { s, st })
                    .Where(g => g.st.Corsi.Contains(contr_idCr))
                    .Select(h => h.s)
					.OrderBy(x => x.PrioritaPrenotazioni)
                    .ThenBy(x => x.IsAbbonamentoLezione)
                    .ToList();
            }
			catch (Exception)
			{
				throw;
			}
        }

		//GetSubscriptionWithCheckCourse
		public static async Task<List<Subscription>> GetSubscriptionAsync(PlanningView p, bool checkCourse)
        {
            // Works like GetSubscriptionByCourseOnTypology, but tests the course against the
            // subscription's own Corsi text, and only when checkCourse is true.
            try
            {
                //ottengo abb settimengali
                List<Subscription> allSubscriptions = await DataService.GetSubscriptionsAsync();
                List<Subscription> subscriptions = allSubscriptions
                        .Where(s => s.Stato != (int)Enums.StatiAbbonamento.Completato)
                        .ToList();
				// With p null the course key becomes "[]".
				string contr_idCr = $"[{p?.IdCorso.ToString() ?? string.Empty}]";
                // When checkCourse is false, the course test passes for every subscription, so
                // only the flags and the date window filter.
                return subscriptions
                    .Where(x => (
                        x.AbbFlagAbbonamento &&
                        x.FlagPermettiPrenotazione &&
                        (!checkCourse || x.Corsi.Contains(contr_idCr)) &&
                        (!x.DataInizio.HasValue || (x.DataInizio <= p.DataLezione && x.DataFine.HasValue && x.DataFine >= p.DataLezione))
                        ))
                    .OrderBy(x => x.PrioritaPrenotazioni)
                    .ThenBy(x => x.IsAbbonamentoLezione)
                    .ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }


		/// <summary>
		/// Tries the subscriptions in the given order and stops at the first one that still has
		/// lesson credit and weekly room; MarkSubscriptionValid then records that subscription. If
		/// the last subscription also fails, the result is set by the branch that rejected it. An
		/// empty list skips the loop and returns the result untouched. A null list throws in the
		/// foreach and ends in the outer catch with HasError set.
		/// </summary>
		public static async Task<ResultStipulationFunction> HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek(DateOnly serverDateTime, List<Subscription> subscriptions, List<Reservation> reservations,
			bool scaleLessonOnReservation,
			bool checkReceipts = false, List<PlanningView> selectedReservations = null)
		{
			var resultStipulation = new ResultStipulationFunction();

			try
            {
				//Date Tipo Abbonamento
				DateOnly startWeek = serverDateTime.FirstDayOfWeek(DayOfWeek.Monday);
				DateOnly endWeek = serverDateTime.LastDayOfWeek();

				//Default
				var subscriptionCalendarForHourly = subscriptions?.LastOrDefault();

				// Number of lessons being booked now: one by default, or the number of selected
				// lessons when several are booked together.
				int lessonAdd = 1;
				if (selectedReservations != null)
				{
					lessonAdd = selectedReservations.Count;
				}

				foreach (var subscription in subscriptions)
				{
					// Lesson-count subscriptions must have enough remaining lessons before the
					// weekly cap is considered.
					if (subscription.IsAbbonamentoLezione)
					{
						bool resultLesson = false;

						// In this mode NumeroLezioniResidue already accounts for existing
						// bookings. With 2 left and 1 lesson added, 2 - 1 = 1 passes; with 1 left
						// and 2 selected, it fails.
						if (scaleLessonOnReservation)
						{
							resultLesson = (subscription.NumeroLezioniResidue - lessonAdd) >= 0;
						}
						else
						{
							// Otherwise every reservation on this subscription, of any date, is
							// subtracted first: 5 left, 3 reserved and 2 added gives 0, which
							// still passes.
							var numberOfResevations = reservations.Where(x => x.IdAbbonamento == subscription.IdAbbonamento)?.Count();
							resultLesson = ((subscription.NumeroLezioniResidue - numberOfResevations) - lessonAdd) >= 0;
						}

						if (resultLesson)
						{
							// The weekly cap applies only when one is set; without it the
							// subscription is accepted on its credit alone.
							if (subscription.MassimoPrenotazioniSettimanali != null)
							{
								try
								{
									//Controllo il totoale di lezioni/corsi prenotati nella settimana
									//Se esiste un num valido di prenotazioni disponibili nella sett lo imposto
									//a true, se no imposto il successivo
									var validTypeSubscription = HaveAvailableBookForMaxPlatesWeekTypeSubscription(subscription, reservations, startWeek, endWeek, selectedReservations);

									// The first subscription with both credit and weekly room wins
									// and the loop stops.
									if (validTypeSubscription)
									{
										await MarkSubscriptionValid(serverDateTime, checkReceipts, resultStipulation, subscription, Constants.TypeCheckFunction.LatesWeekTypeSubscription);

										break;
									}
									else
									{
										// When the last subscription is over its weekly cap, the
										// outer result is successful but carries a failed child.
										// The message then reports the weekly limit rather than
										// the absence of a subscription. Earlier subscriptions
										// just move on to the next one.
										if (subscription.Equals(subscriptionCalendarForHourly))
										{
											resultStipulation.IsSuccess = true;
											resultStipulation.HasError = false;
											resultStipulation.TypeCheck = Constants.TypeCheckFunction.LatesWeekTypeSubscription;

											resultStipulation.ChildResult = new List<ResultFunctionBase>
											{
												new ResultFunctionBase
												{
													IsSuccess = false,
													TypeCheck = Constants.TypeCheckFunction.LatesWeekTypeSubscription,
													HasError = false
												}
											};
											break;
										}
										else
											continue;
									}
								}
								catch (Exception ex)
								{
									// An error while counting stops the loop with HasError set and
									// no subscription id recorded.
									resultStipulation.IsSuccess = false;
									resultStipulation.HasError = true;
									resultStipulation.TypeCheck = Constants.TypeCheckFunction.LatesWeekTypeSubscription;

									break;
								}
							}

							// Reached only when no weekly cap is set, because the capped path
							// always breaks or continues above.
							await MarkSubscriptionValid(serverDateTime,
							checkReceipts, resultStipulation, subscription, Constants.TypeCheckFunction.PlaceForSubscription);
							break;
						}
						else
						{
							// Same fallback as the weekly case but for exhausted lessons, tagged
							// PlaceForSubscription so the message reports missing places on the
							// subscription.
							if (subscription.Equals(subscriptionCalendarForHourly))
							{
								resultStipulation.IsSuccess = true;
								resultStipulation.HasError = false;
								resultStipulation.TypeCheck = Constants.TypeCheckFunction.PlaceForSubscription;

								resultStipulation.ChildResult = new List<ResultFunctionBase>
								{
									new ResultFunctionBase
									{
										IsSuccess = false,
										TypeCheck = Constants.TypeCheckFunction.PlaceForSubscription,
										HasError = false
									}
								};
								break;
							}
							else
								continue;
						}
					}
					else
					{
						//Giornarliero
						//abbonamenti giornalieri non hanno lezioni
						if (subscription.MassimoPrenotazioniSettimanali != null)
						{
							// Non-lesson subscriptions skip the credit check, so only the weekly
							// cap can reject them.
							try
							{
								//Controllo il totoale di lezioni/corsi prenotati nella settimana
								//Se esiste un num valido di prenotazioni disponibili nella sett lo imposto
								//a true, se no imposto il successivo
								var validTypeSubscription = HaveAvailableBookForMaxPlatesWeekTypeSubscription(subscription, reservations, startWeek, endWeek, selectedReservations);

								if (validTypeSubscription)
								{
									await MarkSubscriptionValid(serverDateTime,
									checkReceipts, resultStipulation, subscription, Constants.TypeCheckFunction.LatesWeekTypeSubscription);
									break;
								}
								else
								{
									// Unlike the lesson branch, the last subscription fails here
									// without a child. CreateMessageOnBlock then prints both the
									// generic no-subscription line and, through its no-child
									// branch, the weekly-limit line.
									if (subscription.Equals(subscriptionCalendarForHourly))
									{
										resultStipulation.IsSuccess = false;
										resultStipulation.HasError = false;
										resultStipulation.TypeCheck = Constants.TypeCheckFunction.LatesWeekTypeSubscription;
										break;
									}
									else
										continue;
								}
							}
							catch (Exception ex)
							{
								resultStipulation.IsSuccess = false;
								resultStipulation.HasError = true;
								resultStipulation.TypeCheck = Constants.TypeCheckFunction.LatesWeekTypeSubscription;
								break;
							}

						}

						// No weekly cap means the first non-lesson subscription reached is
						// accepted.
						await MarkSubscriptionValid(serverDateTime,
						checkReceipts, resultStipulation, subscription, Constants.TypeCheckFunction.PlaceForSubscription);
						break;
					}
				}

			}
			catch (Exception ex)
			{
				//error
				resultStipulation.IsSuccess = false;
				// Any exception not handled inside the loop lands here and is reported as a
				// PlaceForSubscription error instead of being thrown.
				resultStipulation.HasError = true;
				resultStipulation.TypeCheck = Constants.TypeCheckFunction.PlaceForSubscription;
			}

			// IdSubscription is set only when MarkSubscriptionValid ran.
			return resultStipulation;
		}

		/// <summary>
		/// Counts this subscription's bookings in the Monday-to-end week, both bounds included,
		/// plus the pending selection, which may fill the cap: with a cap of 3, 2 booked and 1
		/// selected, 3 minus 3 is 0, which returns true. Without a selection the lesson being booked
		/// is not counted yet, so at least one free slot below the cap is required.
		/// </summary>
		private static bool HaveAvailableBookForMaxPlatesWeekTypeSubscription(Subscription subscription, List<Reservation> reservations, DateOnly startWeek, DateOnly endWeek, List<PlanningView> selectedReservations = null)
		{
			try
			{
				//Ottengo il totoale di prenotazion d i qall'abb sett cosi rimag + selected
				var countReservations = reservations.Where(x => x.IdAbbonamento == subscription.IdAbbonamento
															&& x.DataPrenotazione >= startWeek && x.DataPrenotazione <= endWeek)?.Count() ?? 0;
				if (selectedReservations != null)
				{
					// Selected lessons are counted by date alone, not by subscription, so every
					// selected lesson in the same week adds to this subscription's total.
					var countSelected = selectedReservations.Where(x => x.DataLezione >= startWeek && x.DataLezione <= endWeek)?.Count() ?? 0;
					countReservations = countReservations + countSelected;
				}

				// Callers reach this only with a cap set. If the cap were null, num would be null
				// and both comparisons below would give false.
				var num = subscription.MassimoPrenotazioniSettimanali - countReservations;
				if (selectedReservations != null ? num >= 0 : num > 0)
					return true;
			}
			catch (Exception ex)
			{
				throw;
			}

			return false;
		}

		/// <summary>
		/// Marks the outer result as successful and records the chosen subscription, then attaches
		/// child checks. A failed child, such as an unpaid receipt or a missing certificate, does
		/// not turn the outer IsSuccess false; CreateMessageOnBlock reads the children separately.
		/// </summary>
		private static async Task MarkSubscriptionValid(DateOnly serverDateTime, bool checkReceipts, ResultStipulationFunction resultStipulation,
				Subscription subscription, Constants.TypeCheckFunction typeCheckFunction)
		{
			resultStipulation.IsSuccess = true;
			resultStipulation.HasError = false;
			resultStipulation.TypeCheck = typeCheckFunction;
			resultStipulation.IdSubscription = subscription.IdAbbonamento;

			// A new child list is created only when at least one child check will run; otherwise
			// ChildResult is left as it was.
			if (checkReceipts || subscription.ControllaCertificatoPrenotazione)
			{
				resultStipulation.ChildResult = new List<ResultFunctionBase>();
			}

			if (checkReceipts)
			{
				// The receipt check type lets the block message report the missing payment.
				var result = new ResultFunctionBase
				{
					TypeCheck = Constants.TypeCheckFunction.ReceiptStipulation,
					IsSuccess = !subscription.FlagMoroso
				};
				// The receipt child fails exactly when the subscription is flagged FlagMoroso.
				resultStipulation.ChildResult.Add(result);
			}

			if (subscription.ControllaCertificatoPrenotazione)
			{
				// The certificate check looks at all of the member's certificates for the date; it
				// does not depend on this subscription.
				ResultFunctionBase resultMedicalCheck = await CheckMedicalCertificate(serverDateTime);
				resultStipulation.ChildResult.Add(resultMedicalCheck);
			}
		}

		/// <summary>
		/// Passes when any certificate of either of the two accepted types covers the date. The
		/// start is inclusive and the end exclusive, so a certificate ending on the server date
		/// already fails.
		/// </summary>
		public static async Task<ResultFunctionBase> CheckMedicalCertificate(DateOnly serverDateTime)
		{
			var resultCheck = new ResultFunctionBase
			{
				TypeCheck = Constants.TypeCheckFunction.MedicalCertificate
			};

			try
			{
				var certificates = await DataService.GetCertificatesAsync(false);
				var result = certificates
							.Where(x =>
								(x.IdTipoCertificato == (int)Constants.TipoCertificati.Agonistico || x.IdTipoCertificato == (int)Constants.TipoCertificati.Medico) &&
								x.DataInizio <= serverDateTime && x.DataFine > serverDateTime)
							.FirstOrDefault();

				if (result != null)
				{
					resultCheck.IsSuccess = true;
				}
				else
					resultCheck.IsSuccess = false;
			}
			catch (Exception ex)
			{
				//Error
				resultCheck.IsSuccess = false;
			}

			// On an exception only IsSuccess is cleared; HasError stays unset, unlike the other
			// checks in this class.
			return resultCheck;
		}

		/// <summary>
		/// Looks for an active subscription flagged FlagIscrizione whose dates cover the server
		/// date, with the start inclusive and the end exclusive. Both dates must be present.
		/// </summary>
		public static async Task<ResultStipulationFunction> CheckMembershipFeeAsync(DateOnly serverDateTime, bool checkReceipts = false)
		{
			var resultCheck = new ResultStipulationFunction
			{
				TypeCheck = Constants.TypeCheckFunction.MembershipFee
			};

			try
			{
				var subscriptions = await DataService.GetSubscriptionsAsync();
				// Ordering by FlagMoroso puts unflagged entries first (false before true), then
				// the earliest start. So the receipt child fails only when every covering
				// membership is flagged.
				var result = subscriptions
								.Where(x =>
											x.FlagIscrizione &&
											x.Stato == (int)Enums.StatiAbbonamento.Attivo &&
										  (x.DataInizio.HasValue && x.DataInizio.Value <= serverDateTime) &&
										  (x.DataFine.HasValue && x.DataFine.Value > serverDateTime))
								.OrderBy(x => x.FlagMoroso)
								.ThenBy(x => x.DataInizio)
								.FirstOrDefault();

				if (result != null)
				{
					resultCheck.IsSuccess = true;

					//result
					if (checkReceipts)
					{
						resultCheck.ChildResult = new List<ResultFunctionBase>
						{
							new ResultFunctionBase
							{
								TypeCheck = Constants.TypeCheckFunction.ReceiptStipulation,
								IsSuccess = !result.FlagMoroso
							}
						};
					}
				}
				else
					resultCheck.IsSuccess = false;
			}
			catch (Exception ex)
			{
				//Error
				resultCheck.IsSuccess = false;
				resultCheck.HasError = true;
			}

			return resultCheck;
		}

		/// <summary>
		/// Takes a DateTime and compares only its date part, with the same rule as the medical
		/// check: start inclusive, end exclusive.
		/// </summary>
		public static async Task<ResultFunctionBase> CheckInsurranceCertificateAsync(DateTime serverDateTime)
		{
			var resultCheck = new ResultFunctionBase
			{
				TypeCheck = Constants.TypeCheckFunction.InsurranceCertificate
			};

			try
			{
				var certificates = await DataService.GetCertificatesAsync(false);
				var result = certificates.Where(x =>
										   x.IdTipoCertificato == (int)Enums.TipoCertificato.Assicurativo &&
										   x.DataInizio <= DateOnly.FromDateTime(serverDateTime) && x.DataFine > DateOnly.FromDateTime(serverDateTime))
								   .FirstOrDefault();

				if (result != null)
				{
					resultCheck.IsSuccess = true;
				}
				else
					resultCheck.IsSuccess = false;
			}
			catch (Exception ex)
			{
				//Error
				resultCheck.IsSuccess = false;
				resultCheck.HasError = true;
			}

			return resultCheck;
		}


        /// <summary>
        /// Counts every reservation for the course on that day, whatever its state, against the
        /// daily maximum. With a maximum of 10, 9 booked gives 1 &gt; 0 and passes, while 10 booked
        /// fails. With no bookings at all it passes even when the maximum is 0. Accepted and
        /// reserved counts are filled only when bookings exist.
        /// </summary>
        public static ResultBookedFunction HaveAvailableBookForMaxPlatesDayCourse(
			DateTime serverDateTime,
			List<Reservation> reservations,
			int idCourse,
			short maxBookDayOfCourse,
			 out bool isSuccess)
		{
			var resultBook = new ResultBookedFunction
			{
				TypeCheck = Constants.TypeCheckFunction.MaxPlatesDayCourse
			};

			try
			{
				// The date part of serverDateTime is the day being checked, so a caller passes the
				// lesson's date here, not necessarily today.
				var reservationDay = reservations.Where(x => x.IdCorso == idCourse && x.DataPrenotazione == DateOnly.FromDateTime(serverDateTime))?.ToList();

				if (reservationDay != null && reservationDay.Count > 0)
				{
					resultBook.ActiveBookingPlace = reservationDay.Where(x => x.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato)?.Count();
					resultBook.ReserveBookingPlace = reservationDay.Where(x => x.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato)?.Count();

					resultBook.IsSuccess = (maxBookDayOfCourse - reservationDay.Count) > 0;
				}
				else
				{
					resultBook.IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				//Error
				resultBook.IsSuccess = false;
				resultBook.HasError = true;
			}

			// The caller reads this through the out parameter: true when the limit is reached.
			isSuccess = !resultBook.IsSuccess;
			return resultBook;
		}

		/// <summary>
		/// Same rule as the daily course check, but over the Monday-to-end week with both bounds
		/// inclusive.
		/// </summary>
		public static ResultBookedFunction HaveAvailableBookForMaxPlatesWeekCourse(DateOnly serverDateTime,
			List<Reservation> reservations,
			int idCourse,
			short maxBookWeekOfCourse,
			out bool isSuccessW)
		{
			var resultBook = new ResultBookedFunction
			{
				TypeCheck = Constants.TypeCheckFunction.MaxPlatesWeekCourse
			};

			try
			{
				//Date start/end week
				DateOnly startWeek = serverDateTime.FirstDayOfWeek(DayOfWeek.Monday);
				DateOnly endWeek = serverDateTime.LastDayOfWeek();

				// All states count toward the cap; the accepted and reserved split below is only
				// informational.
				var reservationWeeks = reservations.Where(x => x.IdCorso == idCourse && x.DataPrenotazione >= startWeek && x.DataPrenotazione <= endWeek)?.ToList();
				if (reservationWeeks != null && reservationWeeks.Count > 0)
				{
					resultBook.ActiveBookingPlace = reservationWeeks.Where(x => x.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato)?.Count();
					resultBook.ReserveBookingPlace = reservationWeeks.Where(x => x.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato)?.Count();

					resultBook.IsSuccess = (maxBookWeekOfCourse - reservationWeeks.Count) > 0;
				}
				else
				{
					resultBook.IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				//Error
				resultBook.IsSuccess = false;
				resultBook.HasError = true;
			}

			// The caller reads this through the out parameter: true when the limit is reached.
			isSuccessW = !resultBook.IsSuccess;
			return resultBook;
		}

		/// <summary>
		/// Same counting rule as the daily course check, keyed on activity id, and reported only
		/// through the return value, with no out flag.
		/// </summary>
		public static ResultBookedFunction HaveAvailableBookForMaxPlatesDayActivity(
			DateTime serverDateTime,
			List<Reservation> reservations,
			int idActivity,
			short maxBookDayOfActivity)
		{
			var resultBook = new ResultBookedFunction
			{
				TypeCheck = Constants.TypeCheckFunction.MaxPlatesDayActivity
			};

			try
			{
				var reservationDay = reservations.Where(x => x.IdAttivita == idActivity && x.DataPrenotazione == DateOnly.FromDateTime(serverDateTime))?.ToList();

				if (reservationDay != null && reservationDay.Count > 0)
				{
					resultBook.ActiveBookingPlace = reservationDay.Where(x => x.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato)?.Count();
					resultBook.ReserveBookingPlace = reservationDay.Where(x => x.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato)?.Count();

					resultBook.IsSuccess = (maxBookDayOfActivity - reservationDay.Count) > 0;
				}
				else
				{
					resultBook.IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				//Error
				resultBook.IsSuccess = false;
				resultBook.HasError = true;
			}
			return resultBook;
		}

		//Course/Event
		public static ResultBookedFunction NotHasOneBooking(List<Reservation> reservations, int? idCourse, DateTime serverDateTime)
		{
			// With a course id, only that course's bookings matter; without one, any booking
			// counts, and the type tells the message which text to use.
			var resultBook = new ResultBookedFunction
			{
				TypeCheck = idCourse.HasValue ? Constants.TypeCheckFunction.OneBookingForCourse : Constants.TypeCheckFunction.OneBookingTotal
			};

			try
			{
				// Filtra le prenotazioni per attività specifica o corso
				var reservationsFilter = reservations.Where(x =>
					(idCourse.HasValue ? x.IdCorso == idCourse : true) // Condizione attività o corso
					&& x.DataPrenotazione.ToDateTime(x.OraFine) > serverDateTime // Condizione di data
				)?.ToList();

				//filtri disinteresati nelle chiamate
				//1. QUelle antecendenti ad oggi
				//2. Lo storico(prenot che il custoemr ha completato)

				if (reservationsFilter != null && reservationsFilter.Any())
				{
					// Only the first remaining booking's state is read, and the counts are set to
					// 1, not totals. CreateMessageOnBlock uses only whether ActiveBookingPlace has
					// a value.
					if (reservationsFilter.First().StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato)
						resultBook.ActiveBookingPlace = 1;

					if (reservationsFilter.First().StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato)
						resultBook.ReserveBookingPlace = 1;

					// Any remaining booking blocks a new one.
					resultBook.IsSuccess = false;
				}
				else
				{
					// Nessuna prenotazione trovata per l'attività o corso
					resultBook.IsSuccess = true;
				}
			}
			catch (Exception ex)
			{
				// Gestione degli errori
				resultBook.IsSuccess = false;
				resultBook.HasError = true;
			}

			return resultBook;
		}

		/// <summary>
		/// Builds one "• text" line per failed check in a fixed order: place, subscriptions and
		/// their children, insurance, booking limits. If nothing failed, only the header is
		/// returned. An exception is swallowed and whatever lines were built so far are returned.
		/// </summary>
		public static string CreateMessageOnBlock(ResultGlobalCheckFunction resultGlobal)
        {
			var msgResult = string.Empty;

			try
			{
				if (resultGlobal.ResultPlaceFunction != null && !resultGlobal.ResultPlaceFunction.IsSuccess)
				{
					msgResult += $"• {AppResources.FullClass}\n";
				}
				if (resultGlobal.ResultStipulationFunctions != null)
				{
					foreach (var stipulationResult in resultGlobal.ResultStipulationFunctions)
					{
						if (!stipulationResult.IsSuccess)
						{
							// A failed membership-fee result gets the registration text; any other
							// failed stipulation gets the generic no-valid-subscription text.
							var subscriptionMessage = stipulationResult.TypeCheck == Constants.TypeCheckFunction.MembershipFee ?
								AppResources.NoRegistration : AppResources.NoActiveSubscriptionOrValidToBookTitle;

							msgResult += $"• {subscriptionMessage}\n";
						}

						if (stipulationResult.ChildResult != null && stipulationResult.ChildResult.Count > 0)
						{
							foreach (var typeResult in stipulationResult.ChildResult)
							{
								if (!typeResult.IsSuccess)
								{
									if (typeResult.TypeCheck == Constants.TypeCheckFunction.PlaceForSubscription)
									{
										msgResult += $"• {AppResources.PlaceForSubscription} ({AppResources.Subscription})\n";
									}

									if (typeResult.TypeCheck == Constants.TypeCheckFunction.LatesWeekTypeSubscription)
									{
										msgResult += $"• {AppResources.ExceedBookingWeekly} ({AppResources.Subscription})\n";
									}

									if (typeResult.TypeCheck == Constants.TypeCheckFunction.MedicalCertificate)
									{
										// The suffix shows which parent check the failed
										// certificate belongs to. A parent of any other type adds
										// no line.
										if (stipulationResult.TypeCheck == Constants.TypeCheckFunction.PlaceForSubscription
											|| stipulationResult.TypeCheck == Constants.TypeCheckFunction.LatesWeekTypeSubscription)
										{
											msgResult += $"• {AppResources.NoCertificate} ({AppResources.Subscription})\n";
										}
										else if (stipulationResult.TypeCheck == Constants.TypeCheckFunction.MembershipFee)
										{
											msgResult += $"• {AppResources.NoCertificate} ({AppResources.Membership})\n";
										}
									}

									if (typeResult.TypeCheck == Constants.TypeCheckFunction.ReceiptStipulation)
									{
										if (stipulationResult.TypeCheck == Constants.TypeCheckFunction.PlaceForSubscription
											|| stipulationResult.TypeCheck == Constants.TypeCheckFunction.LatesWeekTypeSubscription)
										{
											msgResult += $"• {AppResources.MissingCash} ({AppResources.Subscription})\n";
										}
										else if (stipulationResult.TypeCheck == Constants.TypeCheckFunction.MembershipFee)
										{
											msgResult += $"• {AppResources.MissingCash} ({AppResources.Membership})\n";
										}
									}
								}
							}
						}
						else
						{
							// Covers a failed parent with no children, which is what the
							// non-lesson weekly fallback produces.
							if (!stipulationResult.IsSuccess && stipulationResult.TypeCheck == Constants.TypeCheckFunction.LatesWeekTypeSubscription)
								msgResult += $"• {AppResources.ExceedBookingWeekly} ({AppResources.Subscription})\n";
						}
					}
				}

				if (resultGlobal.ResultInsurranceFunction != null && !resultGlobal.ResultInsurranceFunction.IsSuccess)
				{
					msgResult += $"• {AppResources.NoInsurance}\n";
				}

				if (resultGlobal.ResultBookedFunctions != null && resultGlobal.ResultBookedFunctions.Count > 0)
				{
					foreach (var bookedResult in resultGlobal.ResultBookedFunctions)
					{
						if (!bookedResult.IsSuccess)
						{
							if (bookedResult.TypeCheck == Constants.TypeCheckFunction.MaxPlatesDayCourse)
							{
								msgResult += $"• {string.Format(AppResources.DailyBookingLimit, AppResources.Course)}\n";
							}

							if (bookedResult.TypeCheck == Constants.TypeCheckFunction.MaxPlatesWeekCourse)
							{
								msgResult += $"• {string.Format(AppResources.WeeklyBookingLimit, AppResources.Course)}\n";
							}

							if (bookedResult.TypeCheck == Constants.TypeCheckFunction.MaxPlatesDayActivity)
							{
								msgResult += $"• {string.Format(AppResources.DailyBookingLimit, AppResources.Activity)}\n";
							}

							if (bookedResult.TypeCheck == Constants.TypeCheckFunction.OneBookingForCourse)
							{
								// An accepted first booking sets ActiveBookingPlace, so the text
								// names it as accepted; otherwise it is shown as reserved.
								var message = string.Format(AppResources.HasActiveReservationToCourse, bookedResult.ActiveBookingPlace.HasValue ? AppResources.Accepted : AppResources.Reserve);
								msgResult += $"• {message}\n";
							}

							if (bookedResult.TypeCheck == Constants.TypeCheckFunction.OneBookingTotal)
							{
								msgResult += $"• {AppResources.OneBookingTotal}\n";
							}
						}
					}
				}
			}
			catch (Exception)
			{
				//Error
			}

			// The header is always present, so callers cannot tell from the text alone whether any
			// line was added.
			return AppResources.ProblemsReservationMsg + ":\n\n" + msgResult;
		}
    }
}
