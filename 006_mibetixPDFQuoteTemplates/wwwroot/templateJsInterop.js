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
