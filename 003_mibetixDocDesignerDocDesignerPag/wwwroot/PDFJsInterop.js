// The designer's PDF and e-mail module that PDFJsInterop imports. The PDF itself and the e-mail markup are made by the
// template module of mibetix.PDFQuoteTemplates (part 006), which this part references.
import { generateEmailHTML, pdfDataUri, showPrompt } from '../mibetix.PDFQuoteTemplates/templateJsInterop.js';

export { generateEmailHTML, showPrompt };

function download(dataUri, name) {
    const link = document.createElement('a');
    link.href = dataUri;
    link.download = (name || 'document') + '.pdf';
    document.body.appendChild(link);
    link.click();
    link.remove();
}

// Saves the PDF as a file in the browser.
export async function generatePDF(elementName, marginleft, marginright, paperSize, name) {
    const uri = await pdfDataUri(elementName, marginleft, marginright, paperSize);
    if (uri !== 'fail') {
        download(uri, name);
    }
    return uri;
}

// Shows the PDF in a new browser tab.
export async function generatePDFWeb(elementName, marginleft, marginright, paperSize, name) {
    const uri = await pdfDataUri(elementName, marginleft, marginright, paperSize);
    if (uri !== 'fail') {
        const tab = window.open('', '_blank');
        if (tab) {
            tab.document.title = name || 'document';
            tab.document.body.style.margin = '0';
            tab.document.body.innerHTML = '<iframe style="border:0;width:100%;height:100vh" src="' + uri + '"></iframe>';
        }
    }
    return uri;
}

export function generatePDFEmail(elementName, marginleft, marginright, paperSize, name) {
    return pdfDataUri(elementName, marginleft, marginright, paperSize);
}
