/*
 * Builds the device descriptions for one numeric device id, turning each stored device row into a
 * Device with its allowed centers, per-peripheral screen coordinates and a screen resolution. The
 * row's semicolon-separated parameter string drives two things: the center list, and which
 * peripherals get coordinates. The model description of the row picks which coordinate table
 * applies. Coordinates are strings, and a peripheral that is not enabled gets the "-500" sentinel,
 * which the final payment-method check tests for. All queries go through the db context inherited
 * from BaseManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Devices
{
    public class Devices : BaseManager
    {

        /// <summary>
        /// Returns null, not an empty list, when id cannot be parsed as an Int32, including when id
        /// is null; otherwise returns the devices whose dis_id equals the parsed value, sorted by
        /// Name. The input parameter is not read.
        /// </summary>
        public IEnumerable<Device> GetDevices(string id, GeneralInputParameters input)
        {
            int devId = 0;
            IEnumerable<Device> res = null;
            if(Int32.TryParse(id,out devId))
            {
                // ToList runs the device query before the Select, so the projection below runs in
                // memory, and its center and payment-method lookups each issue their own database
                // query for every device.
                res =  db.spodispositivos.Where(e => id == null || e.dis_id == devId).ToList().Select(e =>
                {
                    // Each entry of the parameter list is matched by its prefix below, so the
                    // order of entries in the stored string does not matter.
                    var devParams = e.dis_parameters.Split(';').ToList();

                    List<string> cens = new List<string>();

                    // When an entry starts with the Centers description, its value lists the
                    // allowed centers; otherwise the device's own center is the only allowed one.
                    if (devParams.Any(c => c.StartsWith(DeviceParametersTypes.Centers.GetEnumDescription())))
                    {
                        // If several entries start with the Centers description, only the first
                        // one is used.
                        var paramByCens = devParams.FirstOrDefault(c =>
                            c.StartsWith(DeviceParametersTypes.Centers.GetEnumDescription()));
                        // Takes the text after the first '=' and splits it on commas, so an entry
                        // of the form prefix=A,B gives [A, B]; with no '=' in the entry, IndexOf
                        // returns -1 and the whole entry is split.
                        cens = paramByCens.Substring(paramByCens.IndexOf("=") + 1).Split(',').ToList();
                    }
                    else
                    {
                        cens.Add(e.dis_cenid);
                    }

                    // AllowedCenters keeps only ids from cens that match a spocentros row, so
                    // unknown center ids are silently dropped.
                    var dev = new Device
                    {
                        Id = e.dis_id,
                        Name = e.dis_nome,
                        ScaId = e.dis_scaidentity,
                        CenId = e.dis_cenid,
                        AllowedCenters = db.spocentros.Where(c => cens.Contains(c.cen_id)).Select(c => new Center
                        {
                            Id = c.cen_id,
                            Description = c.cen_descricao
                        }).ToList()
                    };


                    // The null-conditional leaves the description null when the device has no
                    // model row, which skips the enum lookup below.
                    var deviceModelDescription = e.spodispositivosmodelos?.dism_descricao;
                    // Starts at the enum's default value, which is kept when there is no model
                    // description.
                    var deviceModelType = new DeviceModelsTypes();
                    if (!string.IsNullOrWhiteSpace(deviceModelDescription))
                    {
                        deviceModelType = ObjectUtilities.GetEnumFromDescription<DeviceModelsTypes>(deviceModelDescription);
                    }

                    // Kiosk and WithIncorporatedTerminal have their own coordinate tables, and any
                    // other model value uses the default table. Each coordinate is a unit count
                    // times 20, for example 37.5 × 20 = 750; all factors give whole products, so
                    // Decimal.ToInt32 drops no fraction.
                    switch (deviceModelType)
                    {
                        case DeviceModelsTypes.Kiosk:
                            // Each peripheral is detected by a substring search of the upper-cased
                            // parameter string, so lower-case "cc=1" also counts; a match gives
                            // the table value, no match gives "-500". Top and left of one
                            // peripheral use the same test, so both are set or both are "-500".
                            dev.CCReaderTop =
                                e.dis_parameters.ToUpper().Contains("CC=1")
                                    ? Decimal.ToInt32(decimal.Multiply(37.5M, 20)).ToString() // 750
                                    : "-500";
                            dev.CCReaderLeft =
                                e.dis_parameters.ToUpper().Contains("CC=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.MPosTop =
                                e.dis_parameters.ToUpper().Contains("MPOS=1")
                                    ? Decimal.ToInt32(decimal.Multiply(50M, 20)).ToString() // 1000
                                    : "-500";
                            dev.MPosLeft =
                                e.dis_parameters.ToUpper().Contains("MPOS=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.QRCodeReaderTop =
                                e.dis_parameters.ToUpper().Contains("QRCODE=1")
                                    ? Decimal.ToInt32(decimal.Multiply(68, 20)).ToString() // 1360
                                    : "-500";
                            dev.QRCodeReaderLeft =
                                e.dis_parameters.ToUpper().Contains("QRCODE=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.RFIDReaderTop =
                                e.dis_parameters.ToUpper().Contains("RFID=1")
                                    ? Decimal.ToInt32(decimal.Multiply(68, 20)).ToString() // 1360
                                    : "-500";
                            dev.RFIDReaderLeft =
                                e.dis_parameters.ToUpper().Contains("RFID=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            // The printer sits highest on this table: 16.5 × 20 = 330 from the
                            // top, in the same left column of 1640 as the readers.
                            dev.PrinterTop =
                                e.dis_parameters.ToUpper().Contains("PRINT=1")
                                    ? Decimal.ToInt32(decimal.Multiply(16.5M, 20)).ToString() // 330
                                    : "-500";
                            dev.PrinterLeft =
                                e.dis_parameters.ToUpper().Contains("PRINT=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            // The Kiosk and default tables share this 1920x1080 resolution and the
                            // left column of 82 × 20 = 1640.
                            dev.ScreenResolution = "1920x1080";
                            break;
                        // On this model, most peripherals share one position (top 920, left 930),
                        // the MPOS sits at left 510 and the printer at left 100, on a 1280x1024
                        // screen.
                        case DeviceModelsTypes.WithIncorporatedTerminal:
                            dev.CCReaderTop =
                                e.dis_parameters.ToUpper().Contains("CC=1")
                                    ? Decimal.ToInt32(decimal.Multiply(46M, 20)).ToString() // 920
                                    : "-500";
                            dev.CCReaderLeft =
                                e.dis_parameters.ToUpper().Contains("CC=1")
                                    ? Decimal.ToInt32(decimal.Multiply(46.5M, 20)).ToString() // 930
                                    : "-500";
                            dev.MPosTop =
                                e.dis_parameters.ToUpper().Contains("MPOS=1") ? Decimal.ToInt32(decimal.Multiply(46M,20)).ToString() : "-500"; // 920
                            dev.MPosLeft =
                                e.dis_parameters.ToUpper().Contains("MPOS=1") ? Decimal.ToInt32(decimal.Multiply(25.5M,20)).ToString() : "-500"; // 510
                            dev.QRCodeReaderTop =
                                e.dis_parameters.ToUpper().Contains("QRCODE=1")
                                    ?Decimal.ToInt32(decimal.Multiply(46, 20)).ToString() // 920
                                    : "-500";
                            dev.QRCodeReaderLeft =
                                e.dis_parameters.ToUpper().Contains("QRCODE=1")
                                    ? Decimal.ToInt32(decimal.Multiply(46.5M, 20)).ToString() //930
                                    : "-500";
                            dev.RFIDReaderTop =
                                e.dis_parameters.ToUpper().Contains("RFID=1")
                                    ? Decimal.ToInt32(decimal.Multiply(46, 20)).ToString() // 920
                                    : "-500";
                            dev.RFIDReaderLeft =
                                e.dis_parameters.ToUpper().Contains("RFID=1")
                                    ? Decimal.ToInt32(decimal.Multiply(46.5M, 20)).ToString() // "930"
                                    : "-500";
                            dev.PrinterTop =
                                e.dis_parameters.ToUpper().Contains("PRINT=1")
                                    ? Decimal.ToInt32(decimal.Multiply(46, 20)).ToString() // 920
                                    : "-500";
                            // 5 × 20 = 100, the leftmost coordinate in this table.
                            dev.PrinterLeft =
                                e.dis_parameters.ToUpper().Contains("PRINT=1")
                                    ? Decimal.ToInt32(decimal.Multiply(5, 20)).ToString() // 100
                                    : "-500";
                            dev.ScreenResolution = "1280x1024";
                            break;
                            
                        // Any model value not handled above falls here; it uses the same left
                        // column as Kiosk but different top values, for example 69 × 20 = 1380 for
                        // the CC reader.
                        default:
                            dev.CCReaderTop =
                                e.dis_parameters.ToUpper().Contains("CC=1")
                                    ?Decimal.ToInt32(decimal.Multiply(69, 20)).ToString() // 1380
                                    : "-500";
                            dev.CCReaderLeft =
                                e.dis_parameters.ToUpper().Contains("CC=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.MPosTop =
                                e.dis_parameters.ToUpper().Contains("MPOS=1")
                                    ? Decimal.ToInt32(decimal.Multiply(79, 20)).ToString() // 1580
                                    : "-500";
                            dev.MPosLeft =
                                e.dis_parameters.ToUpper().Contains("MPOS=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.QRCodeReaderTop =
                                e.dis_parameters.ToUpper().Contains("QRCODE=1")
                                    ? Decimal.ToInt32(decimal.Multiply(55, 20)).ToString() // 1100
                                    : "-500";
                            dev.QRCodeReaderLeft =
                                e.dis_parameters.ToUpper().Contains("QRCODE=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.RFIDReaderTop =
                                e.dis_parameters.ToUpper().Contains("RFID=1")
                                    ? Decimal.ToInt32(decimal.Multiply(55, 20)).ToString() // 1100
                                    : "-500";
                            dev.RFIDReaderLeft =
                                e.dis_parameters.ToUpper().Contains("RFID=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            // The printer position here equals the Kiosk one: top 330, left 1640.
                            dev.PrinterTop =
                                e.dis_parameters.ToUpper().Contains("PRINT=1")
                                    ? Decimal.ToInt32(decimal.Multiply(16.5M, 20)).ToString() // 330
                                    : "-500";
                            dev.PrinterLeft =
                                e.dis_parameters.ToUpper().Contains("PRINT=1")
                                    ? Decimal.ToInt32(decimal.Multiply(82, 20)).ToString() // 1640
                                    : "-500";
                            dev.ScreenResolution = "1920x1080";
                            break;

                    }

                    // Runs only when the MPOS got a real coordinate. The MPOS stays shown only if
                    // payment method 23 exists with both self-service and in-use set to true.
                    if (dev.MPosTop != "-500")
                    {
                        //verifica se a maquina tem mpos.
                        if (db.spomeiospagamento.FirstOrDefault(d =>
                            d.mp_id == 23 && d.mp_selfservice == true &&
                            d.mp_utiliza == true) == null)
                        {
                            // Hides the MPOS by resetting only the top coordinate to the sentinel;
                            // MPosLeft keeps its table value.
                            dev.MPosTop = "-500";
                        }
                    }


                    // The projected devices are then sorted by Name and materialized into a list.
                    return dev;
                }).OrderBy(p => p.Name).ToList();
            }

            return res;
        }
    }
}
