#:project ../src
// Arguments: the document to convert, then the folder that receives the PDF.
new newPDFConversion.LibreOfficePdfConverter().convert_to_pdf(args[0], args[1]);
