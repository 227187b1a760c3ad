/*
 * Holds a REST response body made of a message, an arbitrary data payload and a nullable status
 * flag.
 */
using Microsoft.AspNetCore.Mvc;

namespace Solvorio.WebData.RestApiResult;

public class CalrenorOkResult
{
    public string Message { get; set; }
    public object Data { get; set; }
    public bool? Status { get; set; }
}
