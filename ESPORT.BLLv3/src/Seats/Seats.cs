/*
 * Reads sector seating layouts and places or releases temporary seat holds for an event, keyed by
 * a session id. SaveSeats and UnsaveSeats take the same input and return the strings "true" or
 * "false". After a rollback they rethrow any database error. A hold placed by SaveSeats is removed
 * by UnsaveSeats only when it is called with the same session id and event.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Seats
{
    public class Seats : BaseManager
    {
        public string GetSeats(int? id, SectorSeatingInputParameters input)
        {
            // Returns the sector's raw set_config text, or null when no sector has that id.
            return db.bilsetores.FirstOrDefault(s => s.set_id == input.SectorId)?.set_config;
        }

        public string SaveSeats(string id, SelectSeatInputParameters input)
        {
            // Only a null list returns "false". An empty list passes on and returns "true" with
            // nothing saved.
            if (input.SeatIds == null)
            {
                // Return if no seat is selected
                return "false";
            }

            var seatList = new List<int>(input.SeatIds);
            var existsOp = true;

            try
            {
                // Holds with a null seat id become -1, so they never match a requested id.
                existsOp = db.billugarestemporarios.Any(lu => seatList.Contains(lu.ltmp_tdeid ?? -1) && lu.ltmp_bevid == input.eventId);
            }
            catch (Exception e)
            {
                throw e;
            }

            // Check if all seats are available and if so, save them in the billugarestemporarios table
            using (var dcNetTransaction = db.Database.BeginTransaction(System.Data.IsolationLevel.Serializable))
            {
                existsOp = db.billugarestemporarios.Any(lu => seatList.Contains(lu.ltmp_tdeid ?? -1) && lu.ltmp_bevid == input.eventId);
                // Any single clash rejects the whole selection, so a hold is never partial. The
                // check is repeated inside the serializable transaction, so two requests cannot both pass it.
                if (!existsOp)
                {
                    // Only ids found in bilrectipologias_detalhe produce holds; other ids are
                    // skipped without error.
                    var seats = from b in db.bilrectipologias_detalhe
                                where seatList.Contains(b.tde_id)
                                select b;

                    try
                    {
                        foreach (var seat in seats)
                        {
                            // Each hold gets state 1, the session id and its own timestamp, read
                            // inside the loop.
                            var timeNow = DateTime.Now;
                            var newBilTempSeat = new DataModel.billugarestemporarios
                            {
                                ltmp_estado = 1,
                                ltmp_bevid = input.eventId,
                                ltmp_setor = seat.tde_setor,
                                ltmp_fila = seat.tde_fila,
                                ltmp_numero = seat.tde_numero,
                                ltmp_tdeid = seat.tde_id,
                                ltmp_dtinsert = timeNow,
                                ltmp_idsessao = id
                            };

                            db.Entry(newBilTempSeat).State = System.Data.Entity.EntityState.Added;

                            db.billugarestemporarios.Add(newBilTempSeat);
                        }

                        // Saving once and then committing makes all holds appear together, and the
                        // rollback below leaves none on failure.
                        db.SaveChanges();
                        dcNetTransaction.Commit();
                        return "true";
                    }
                    catch (Exception e)
                    {
                        dcNetTransaction.Rollback();
                        throw e;
                    }
                }
                else
                {
                    return "false";
                }
            }

        }

        public string UnsaveSeats(string id, SelectSeatInputParameters input)
        {
            if (input.SeatIds == null)
            {
                // Return if no seat is selected
                return "false";
            }

            var seatList = new List<int>(input.SeatIds);

            // This uses the default isolation, since releasing holds needs no availability check.
            using (var dcNetTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    foreach (var seat in seatList)
                    {
                        // Only the hold of this session and event is removed. Ids with no such
                        // hold are skipped, and the method still returns "true".
                        var item = db.billugarestemporarios.FirstOrDefault(lug => lug.ltmp_tdeid == seat && lug.ltmp_bevid == input.eventId && lug.ltmp_idsessao == id);
                        if (item != null)
                        {
                            db.billugarestemporarios.Remove(item);
                        }
                    }

                    db.SaveChanges();
                    dcNetTransaction.Commit();
                    return "true";
                }
                catch (Exception e)
                {
                    dcNetTransaction.Rollback();
                    throw e;
                }
            }
        }
    }
}
