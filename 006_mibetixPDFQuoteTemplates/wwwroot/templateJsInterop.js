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

// The designer's PDF and e-mail output (PDFJsInteropMaui in part 003 imports this module): the element's
// text laid out as a plain PDF (Helvetica, wrapped and paged), and the element's markup for e-mail.
const paperSizes = { a3: [842, 1191], a4: [595, 842], a5: [420, 595], letter: [612, 792], legal: [612, 1008] };

function pdfString(text) {
    return text.replace(/[^\x20-\x7e\xa0-\xff]/g, '?').replace(/([\\()])/g, '\\$1');
}

function wrapLine(line, maxChars) {
    const out = [];
    let current = '';
    for (const word of line.split(/\s+/).filter(w => w.length > 0)) {
        let rest = word;
        while (rest.length > maxChars) {
            if (current) { out.push(current); current = ''; }
            out.push(rest.slice(0, maxChars));
            rest = rest.slice(maxChars);
        }
        if (!current) current = rest;
        else if (current.length + 1 + rest.length <= maxChars) current += ' ' + rest;
        else { out.push(current); current = rest; }
    }
    out.push(current);
    return out;
}

// Returns the PDF file as a binary (Latin-1) string.
export function buildPdf(text, marginleft, marginright, paperSize) {
    const [width, height] = paperSizes[(paperSize || '').toLowerCase()] || paperSizes.a4;
    const fontSize = 10, leading = 13, top = 40, bottom = 40;
    const left = 40 + (marginleft || 0), right = 40 + (marginright || 0);
    const maxChars = Math.max(10, Math.floor((width - left - right) / (fontSize * 0.5)));
    const lines = [];
    (text || '').split(/\r?\n/).forEach(l => wrapLine(l, maxChars).forEach(w => lines.push(w)));
    const perPage = Math.max(1, Math.floor((height - top - bottom) / leading));
    const pages = [];
    for (let i = 0; i < lines.length; i += perPage) pages.push(lines.slice(i, i + perPage));
    if (pages.length === 0) pages.push([]);

    const objects = [];
    const pageIds = pages.map((_, i) => 4 + i * 2);
    objects[1] = '<< /Type /Catalog /Pages 2 0 R >>';
    objects[2] = '<< /Type /Pages /Kids [' + pageIds.map(id => id + ' 0 R').join(' ') + '] /Count ' + pages.length + ' >>';
    objects[3] = '<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>';
    pages.forEach((pageLines, i) => {
        const stream = 'BT /F1 ' + fontSize + ' Tf ' + leading + ' TL ' + left + ' ' + (height - top) + ' Td\n' +
            pageLines.map(l => '(' + pdfString(l) + ') Tj T*').join('\n') + '\nET';
        objects[pageIds[i]] = '<< /Type /Page /Parent 2 0 R /MediaBox [0 0 ' + width + ' ' + height + '] ' +
            '/Resources << /Font << /F1 3 0 R >> >> /Contents ' + (pageIds[i] + 1) + ' 0 R >>';
        objects[pageIds[i] + 1] = '<< /Length ' + stream.length + ' >>\nstream\n' + stream + '\nendstream';
    });

    let pdf = '%PDF-1.4\n';
    const offsets = [];
    for (let id = 1; id < objects.length; id++) {
        offsets[id] = pdf.length;
        pdf += id + ' 0 obj\n' + objects[id] + '\nendobj\n';
    }
    const xref = pdf.length;
    pdf += 'xref\n0 ' + objects.length + '\n0000000000 65535 f \n';
    for (let id = 1; id < objects.length; id++) pdf += String(offsets[id]).padStart(10, '0') + ' 00000 n \n';
    pdf += 'trailer\n<< /Size ' + objects.length + ' /Root 1 0 R >>\nstartxref\n' + xref + '\n%%EOF';
    return pdf;
}

// "fail" when the element is not on the page, as the callers test for.
export function pdfDataUri(elementName, marginleft, marginright, paperSize) {
    const el = byId(elementName);
    if (!el) {
        return 'fail';
    }
    return 'data:application/pdf;filename=generated.pdf;base64,' + btoa(buildPdf(el.innerText, marginleft, marginright, paperSize));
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
