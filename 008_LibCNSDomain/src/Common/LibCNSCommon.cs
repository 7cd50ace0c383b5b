using System;
using System.Collections.Generic;

namespace LibCNS.Common
{
    /// <summary>
    /// Dati letti da una smart card.
    /// </summary>
    public interface ISmartCardData
    {
    }

    /// <summary>
    /// Legge i dati delle smart card presenti nei lettori.
    /// </summary>
    public interface ISmartCardReader<T> where T : ISmartCardData
    {
        List<T> GetSmartCardData();
    }

    /// <summary>
    /// Serializza la lista dei dati letti dalle smart card.
    /// </summary>
    public interface ISmartCardDataListSerializer<TData, TOut> where TData : ISmartCardData
    {
        TOut Serialize(List<TData> cardData);
    }

    /// <summary>
    /// Errore di lettura della smart card.
    /// </summary>
    public class SmartCardException : Exception
    {
        public SmartCardException(string message) : base(message)
        {
        }
    }
}
