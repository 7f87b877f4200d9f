// Stand-in for the PDF SDK's document type: written from the program's calls.
namespace Atalasoft.PdfDoc;

public enum PdfDocumentType
{
    PDF_A
}
