/*
 * Carries the data of one payment entry (ids, position, description, number, date, amount, entity
 * and an image as bytes) as a serializable property bag, with Clone giving a shallow copy.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class PaymentData
    {
        private Int32 _p_ID;
        private Int32 _mpoID;
        private Int32 _p_Index;
        private String _p_Description;
        private String _p_Number;
        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _p_Date;
        private decimal _p_Value;
        private String _p_Entidade;
        /// <summary>
        /// Raw image bytes; the property hands out this same array reference, not a copy.
        /// </summary>
        private byte[] _p_Image;

        public Int32 P_ID
        {
            get { return _p_ID; }
            set { _p_ID = value; }
        }
        public Int32 P_Index
        {
            get { return _p_Index; }
            set { _p_Index = value; }
        }

        public String P_Description
        {
            get { return _p_Description; }
            set { _p_Description = value; }
        }

        public String P_Number
        {
            get { return _p_Number; }
            set { _p_Number = value; }
        }

        public DateTime P_Date
        {
            get { return _p_Date; }
            set { _p_Date = value; }
        }
        public decimal P_Value
        {
            get { return _p_Value; }
            set { _p_Value = value; }
        }
        public String P_Entidade
        {
            get { return _p_Entidade; }
            set { _p_Entidade = value; }
        }
        public byte[] P_Image
        {
            get { return _p_Image; }
            set { _p_Image = value; }
        }

        /// <summary>
        /// MemberwiseClone copies fields one by one, so the clone shares the P_Image byte array
        /// with the original and changing its bytes shows in both; strings are immutable, so
        /// sharing them is harmless.
        /// </summary>
        public PaymentData Clone()
        {
            PaymentData obj = new PaymentData();
            return (PaymentData)this.MemberwiseClone();
        }

    }
}
