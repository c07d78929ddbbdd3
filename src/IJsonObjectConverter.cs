/*
 * Declares conversion in both directions between an UpdateState and text, with the two Convert
 * overloads told apart only by argument type.
 */
using System;
using AccountRight.UpdateServices.Model;

namespace AccountRight.UpdateServices
{
    public interface IJsonObjectConverter
    {
        UpdateState Convert(string textToConvert);
        string Convert(UpdateState stateToConvert);
    }
}
