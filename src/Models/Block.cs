/*
 * Holds a block with a reason, a start date read and written through CustomDateOnlyConverter, and
 * a duration; date and duration may be null.
 */
using System;
using ClubManagerPRO.Extensions;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models;

public partial class Block
{
    public int IdBlocco { get; set; }

    public string MotivoBlocco { get; set;}

    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public DateOnly? DataInizioBlocco { get; set;}

    public int? DurataBlocco { get; set;}
}
