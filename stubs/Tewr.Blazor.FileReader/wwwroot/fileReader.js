// Stand-in for the Tewr.Blazor.FileReader library (not served here): written from this project's callers.
// Loaded by a script tag or by import(); either way it puts its functions on window.TewrFileReader.
(function () {
    const drops = new WeakMap(); // drop target element -> { files, handlers }
    let documentDropGuards = 0;

    function stopDrop(e) { e.preventDefault(); }

    function filesOf(element) {
        const drop = drops.get(element);
        if (drop) return drop.files;
        return element && element.files ? Array.from(element.files) : [];
    }

    window.TewrFileReader = {
        registerDropEvents(element, additive, preventDropOnDocument) {
            if (drops.has(element)) throw new Error('Drop events are already registered on this element.');
            const drop = { files: [], preventDropOnDocument: preventDropOnDocument };
            drop.dragover = e => {
                e.preventDefault();
                if (e.dataTransfer) e.dataTransfer.dropEffect = 'copy';
            };
            drop.drop = e => {
                e.preventDefault();
                const dropped = e.dataTransfer ? Array.from(e.dataTransfer.files) : [];
                drop.files = additive ? drop.files.concat(dropped) : dropped;
            };
            element.addEventListener('dragover', drop.dragover);
            element.addEventListener('drop', drop.drop);
            if (preventDropOnDocument && documentDropGuards++ === 0) {
                document.addEventListener('dragover', stopDrop);
                document.addEventListener('drop', stopDrop);
            }
            drops.set(element, drop);
        },

        unregisterDropEvents(element) {
            const drop = drops.get(element);
            if (!drop) return;
            element.removeEventListener('dragover', drop.dragover);
            element.removeEventListener('drop', drop.drop);
            if (drop.preventDropOnDocument && --documentDropGuards === 0) {
                document.removeEventListener('dragover', stopDrop);
                document.removeEventListener('drop', stopDrop);
            }
            drops.delete(element);
        },

        clearValue(element) {
            const drop = drops.get(element);
            if (drop) drop.files = [];
            else if (element) element.value = '';
        },

        getFileInfos(element) {
            return filesOf(element).map(f => ({ name: f.name, size: f.size, type: f.type, lastModified: f.lastModified }));
        },

        async readChunk(element, index, offset, count) {
            const file = filesOf(element)[index];
            if (!file) throw new Error('The file is no longer among the element\'s files.');
            const bytes = new Uint8Array(await file.slice(offset, offset + count).arrayBuffer());
            let text = '';
            for (let i = 0; i < bytes.length; i += 0x8000) {
                text += String.fromCharCode.apply(null, bytes.subarray(i, i + 0x8000));
            }
            return btoa(text);
        }
    };
})();
