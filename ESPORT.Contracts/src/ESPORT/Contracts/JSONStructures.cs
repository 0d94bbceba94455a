/*
 * Maps two nested JSON shapes onto typed objects: a seating map runs SectorSeatings, then Row,
 * then Seat, and a typology runs Typology, then Layer, each with LayerFeature items, an Enclosure
 * and Sector items, all outlined by CoordinatePoint lists. Every member sets Name in [DataMember],
 * so the JSON keys are fixed by those strings and the C# names may differ, as seatOrientation
 * does. Members missing from the JSON keep their default of 0, false or null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    // Classes that represent the json received by the system.
    [DataContract]
    public class SectorSeatings {
        [DataMember(Name = "name")]
        public string name { get; set; }
        
        [DataMember(Name = "id")]
        public int id { get; set; }

        [DataMember(Name = "price")]
        public int price { get; set; }

        /// <summary>
        /// The JSON key orientation is read into seatOrientation; for {"orientation": 90} the
        /// property becomes 90.
        /// </summary>
        [DataMember(Name = "orientation")]
        public int seatOrientation { get; set; }

        [DataMember(Name = "offset")]
        public bool offset { get; set; }

        [DataMember(Name = "offsetParity")]
        public string offsetParity { get; set; }

        [DataMember(Name = "seatSize")]
        public int seatSize { get; set; }

        [DataMember(Name = "rows")]
        public List<Row> rows { get; set; }
    }

    [DataContract]
    public class Row {
        [DataMember(Name = "id")]
        public int id { get; set; }

        [DataMember(Name = "rowLetter")]
        public string rowLetter { get; set; }

        [DataMember(Name = "isCorridor")]
        public bool isCorridor { get; set; }

        [DataMember(Name = "seats")]
        public List<Seat> seats { get; set; }
    }

    [DataContract]
    public class Seat {
        [DataMember(Name = "status")]
        public string status { get; set; }

        /// <summary>
        /// number is nullable, so a seat with no number, or with null, stays null instead of 0; a
        /// seat's id is a string, unlike the integer ids of rows and sectors.
        /// </summary>
        [DataMember(Name = "number")]
        public int? number { get; set; }

        [DataMember(Name = "id")]
        public string id { get; set; }
    }

    [DataContract]
    public class Typology {
        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "layers")]
        public List<Layer> layers { get; set; }
    }

    [DataContract]
    public class Layer {
        [DataMember(Name = "layer")]
        public int layer { get; set; }

        [DataMember(Name = "features")]
        public List<LayerFeature> features { get; set; }

        /// <summary>
        /// The key recinto is used as both JSON name and property name, while the property's type
        /// is Enclosure.
        /// </summary>
        [DataMember(Name = "recinto")]
        public Enclosure recinto { get; set; }

        [DataMember(Name = "sectors")]
        public List<Sector> sectors { get; set; }
    }

    [DataContract]
    public class LayerFeature {
        [DataMember(Name = "desc")]
        public string desc { get; set; }

        [DataMember(Name = "points")]
        public List<CoordinatePoint> points { get; set; }

        [DataMember(Name = "color")]
        public string color { get; set; }
    }

    [DataContract]
    public class CoordinatePoint {
        [DataMember(Name = "x")]
        public int x { get; set; }

        [DataMember(Name = "y")]
        public int y { get; set; }
    }

    [DataContract]
    public class Enclosure {
        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "points")]
        public List<CoordinatePoint> points { get; set; }
    }

    [DataContract]
    public class Sector {
        [DataMember(Name = "id")]
        public int id { get; set; }

        [DataMember(Name = "desc")]
        public string desc { get; set; }

        [DataMember(Name = "points")]
        public List<CoordinatePoint> points { get; set; }

        [DataMember(Name = "color")]
        public string color { get; set; }

        [DataMember(Name = "hasFreeSeats")]
        public bool hasFreeSeats { get; set; }

        /// <summary>
        /// A Sector carries a list of integer prices, whereas SectorSeatings carries a single
        /// integer price.
        /// </summary>
        [DataMember(Name = "prices")]
        public List<int> prices { get; set; }
    }
}
