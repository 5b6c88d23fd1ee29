/*
 * Position lookup item; unlike most codes here, PositionCode is a string.
 */
namespace Models.HR.Personal;

public class PositionDto
{
    public string PositionCode { get; set; }
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}
