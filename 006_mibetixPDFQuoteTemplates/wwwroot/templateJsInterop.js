// The template styling module that TemplateJsInterop imports: each call restyles the element whose id it is given.
function byId(name) {
    return name ? document.getElementById(name) : null;
}

function setStyle(name, property, value) {
    const el = byId(name);
    if (el) {
        el.style[property] = value;
    }
    return name;
}

export function showPrompt(message) {
    return prompt(message, 'Type anything here');
}

export function changeColor(color, name) {
    return setStyle(name, 'color', color);
}

export function changeFont(font, name) {
    return setStyle(name, 'fontFamily', font);
}

export function changeFontSize(size, name) {
    return setStyle(name, 'fontSize', size);
}

export function changeBackground(color, name) {
    return setStyle(name, 'backgroundColor', color);
}

// Email clients read the table's bgcolor attribute, so it is set as well as the style.
export function changeBackgroundEmail(color, name) {
    const el = byId(name);
    if (el) {
        el.style.backgroundColor = color;
        el.setAttribute('bgcolor', color);
    }
    return name;
}

export function scrollTop() {
    window.scrollTo(0, 0);
    return '';
}

// The designer's page is dimmed and not clickable while a template loads into it.
export function loadingDesigner(name) {
    setStyle(name, 'opacity', '0.4');
    return setStyle(name, 'pointerEvents', 'none');
}

export function loadingDesignerFinish(name) {
    setStyle(name, 'opacity', '');
    return setStyle(name, 'pointerEvents', '');
}

// The designer's PDF and e-mail output (PDFJsInteropMaui in part 003 imports this module): the element laid out as
// it shows on the page, made into a PDF by html2pdf.js (npm html2pdf.js 0.14.0, MIT: html2canvas and jsPDF; its
// bundle ships beside this file), and the element's markup for e-mail.
let html2pdfLoaded;

function loadHtml2pdf() {
    html2pdfLoaded = html2pdfLoaded || new Promise((resolve, reject) => {
        const script = document.createElement('script');
        script.src = new URL('./html2pdf.bundle.min.js', import.meta.url).href;
        script.onload = () => resolve(window.html2pdf);
        script.onerror = reject;
        document.head.appendChild(script);
    });
    return html2pdfLoaded;
}

// "fail" when the element is not on the page, as the callers test for; else the PDF as a data URI.
export async function pdfDataUri(elementName, marginleft, marginright, paperSize) {
    const el = byId(elementName);
    if (!el) {
        return 'fail';
    }
    const html2pdf = await loadHtml2pdf();
    // The page is as wide as the element (in pt, 96 px = 72 pt) plus its margins, so no column is cut off; the
    // paper size gives the page its shape.
    const left = 40 + (marginleft || 0), right = 40 + (marginright || 0);
    const shape = (paperSize || 'a4').toLowerCase() === 'letter' ? 11 / 8.5 : Math.SQRT2;
    const width = el.scrollWidth * 0.75 + left + right;
    const bytes = new Uint8Array(await html2pdf().set({
        margin: [40, left, 40, right],
        filename: 'generated.pdf',
        image: { type: 'jpeg', quality: 0.95 },
        html2canvas: { scale: 2, useCORS: true },
        jsPDF: { unit: 'pt', format: [width, width * shape], orientation: 'portrait' },
        pagebreak: { mode: ['css', 'legacy'] },
    }).from(el).outputPdf('arraybuffer'));
    let binary = '';
    for (let i = 0; i < bytes.length; i += 0x8000) {
        binary += String.fromCharCode.apply(null, bytes.subarray(i, i + 0x8000));
    }
    return 'data:application/pdf;filename=generated.pdf;base64,' + btoa(binary);
}

export function generateEmailHTML(elementName) {
    const el = byId(elementName);
    return el ? el.outerHTML : '';
}

export function generatePDFEmail(elementName, marginleft, marginright, paperSize, name) {
    return pdfDataUri(elementName, marginleft, marginright, paperSize);
}

export function generatePDFWebMAUI(elementName, marginleft, marginright, paperSize, name) {
    return pdfDataUri(elementName, marginleft, marginright, paperSize);
}
