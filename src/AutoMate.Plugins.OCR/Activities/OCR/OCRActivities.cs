/*
 * Three empty activity classes for reading text, with no members.
 */
namespace AutoMate.Plugins.OCR.Activities.OCR
{
    public class GetTextActivity { }
    public class GetLinesActivity { }
    public class GetWordsActivity { }
}
